/*
 * Lists, uploads and downloads the current policy's documents through two connectors, taking the
 * policy id from secured storage. The document list and each downloaded file are read from the
 * cache first and fetched only on a miss. Uploads and the valid-file-type list always go to the
 * connector. Upload turns a failure into a false result after logging, while the other methods let
 * connector exceptions reach the caller.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Security;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Managers
{
    public class DocumentsManager : BaseManager
    {
        private ISecuredStorage _securedStorage;
        private readonly IMyDocsConnector _myDocsConnector;
        private readonly ISubmitDocumentsConnector _submitDocsConnector;
        private readonly ICacheRepository _cacheRepository;
        private readonly ILogger _logger;

        public DocumentsManager(ISecuredStorage securedStorage,
            IMyDocsConnector myDocsConnector,
                                ISubmitDocumentsConnector submitDocsConnector,
                                ICacheRepository cacheRepository,
                                ILogger logger)
        {
            _securedStorage = securedStorage;
            _myDocsConnector = myDocsConnector;
            _submitDocsConnector = submitDocsConnector;
            _cacheRepository = cacheRepository;
            _logger = logger;
        }

        public async Task<DocumentListResponse> GetDocumentList()
        {
            // One cache key covers the whole list. A miss fetches by the current policy id and
            // stores the response for MediumCacheSeconds.
            DocumentListResponse response = await _cacheRepository.GetItem<DocumentListResponse>(Constants.GetDocumentListResponse);
            if (response == null)
            {
                response = _myDocsConnector.GetDocumentList(_securedStorage.GetCurrentPolicyId());
                await _cacheRepository.InsertItem(Constants.GetDocumentListResponse, response, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }
            return response;
        }

        public bool UploadFiles(ObservableCollection<DocumentItem> documents)
        {
            bool isUploaded = false;

            try
            {
                List<Dictionary<string, object>> fileDataList = new List<Dictionary<string, object>>();

                // Each document becomes a dictionary holding the file name and its bytes as
                // base64. A null byte array makes Convert.ToBase64String throw, which lands in the
                // catch and yields false.
                foreach (DocumentItem doc in documents)
                {
                    Dictionary<string, object> tempFile = new Dictionary<string, object>();
                    tempFile.Add("FILE_NAME", doc.DocumentName);
                    tempFile.Add("FILE_BYTES", Convert.ToBase64String(doc.FileDataByteArray));
                    fileDataList.Add(tempFile);
                }

                UploadFilesModel uploadFilesModel = new UploadFilesModel();
                uploadFilesModel.PolicyId = _securedStorage.GetCurrentPolicyId();
                uploadFilesModel.FileDataList = fileDataList;

                // An empty collection still sends a request with an empty file list and returns
                // true.
                _submitDocsConnector.UploadFiles(uploadFilesModel);

                // Reached only if the connector call did not throw, so true means the call
                // completed; nothing in its result is checked.
                isUploaded = true;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "DocumentsManager", "UploadFiles");
            }

            return isUploaded;
        }

        public List<string> GetValidFileTypes()
        {
            return _submitDocsConnector.GetValidFileTypes();
        }

        public async Task<DownloadDocResponse> GetFileBytes(string fileName, bool isCacheRequired = false)
        {
            // Each file name has its own cache entry, so different files never share a response.
            DownloadDocResponse response = await _cacheRepository.GetItem<DownloadDocResponse>(Constants.GetFileBytesResponse + fileName);
            if (response == null)
            {
                var getFileBytesModel = new GetFileBytesModel();
                getFileBytesModel.PolicyId = _securedStorage.GetCurrentPolicyId();
                getFileBytesModel.FileDoc = fileName;
                response = _myDocsConnector.GetFileBytes(getFileBytesModel);
                // Without isCacheRequired, the entry is stored with an expiry of now plus zero
                // seconds, so it is already due. With it, the response stays for
                // MediumCacheSeconds.
                await _cacheRepository.InsertItem(Constants.GetFileBytesResponse + fileName, 
                    response, isCacheRequired ? 
                    DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds) :
                    DateTimeOffset.Now.AddSeconds(0));
            }
            return response;
        }
        public override void ResetManager()
        {
        }
    }
}
