/*
 * Uploads documents and lists the accepted file types under the "SubmitDocuments" controller name.
 */
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class SubmitDocumentsConnector : ApiConnectionBase, ISubmitDocumentsConnector
    {
        protected override string ControllerName => "SubmitDocuments";

        public SubmitDocumentsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        /// <summary>
        /// The ApiResponse from the one-type-argument Post is discarded, so this method reports
        /// nothing back.
        /// </summary>
        public void UploadFiles(UploadFilesModel requestModel)
        {
            this.Post<UploadFilesModel>("UploadFiles", requestModel);
        }

        /// <summary>
        /// No request is sent, and the single type argument is the result type. It is read directly
        /// as a List, so no ToList copy is made.
        /// </summary>
        public List<string> GetValidFileTypes()
        {
            return Post<List<string>>("GetValidFileTypes");
        }
    }
}
