/*
 * Declares uploading files from a request model, with no result returned, and listing the accepted
 * file types.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface ISubmitDocumentsConnector
    {
        void UploadFiles(UploadFilesModel requestModel);
        List<string> GetValidFileTypes();
    }
}
