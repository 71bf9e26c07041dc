/*
 * Lists a policy's documents and fetches file contents through the inherited Post, under the
 * "MyDocs" controller name.
 */
using System;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class MyDocsConnector : ApiConnectionBase, IMyDocsConnector
  {
    protected override string ControllerName => "MyDocs";

    public MyDocsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    /// <summary>
    /// Only the policy Guid is sent as the body, whereas GetFileBytes takes a model and gets its
    /// bytes wrapped in a DownloadDocResponse.
    /// </summary>
    public DocumentListResponse GetDocumentList(Guid policyId)
    {
      return this.Post<DocumentListResponse, Guid>("GetDocumentList", policyId);
    }

    public DownloadDocResponse GetFileBytes(GetFileBytesModel request)
    {
      return this.Post<DownloadDocResponse, GetFileBytesModel>("GetFileBytes", request);
    }
  }
}
