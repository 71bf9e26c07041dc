/*
 * Declares listing a policy's documents by policy id and fetching one document's bytes through a
 * request model.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IMyDocsConnector
    {
        DocumentListResponse GetDocumentList(Guid policyId);
        DownloadDocResponse GetFileBytes(GetFileBytesModel request);
    }
}
