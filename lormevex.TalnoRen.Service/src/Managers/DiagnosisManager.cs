/*
 * Passes diagnosis lookups for a pet straight to the diagnosis connector, with no caching. Each
 * method returns the connector's DiagnosisData unchanged.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System;

namespace lormevex.TalnoRen.Service.Managers
{
    public class DiagnosisManager : BaseManager
    {
        private readonly IDiagnosisConnector _diagnosisConnector;
        private readonly ILogger _logger;


        public DiagnosisManager(IDiagnosisConnector diagnosisConnector, ILogger logger)
        {
            _diagnosisConnector = diagnosisConnector;
            _logger = logger;
        }

        public DiagnosisData GetAllDiagnoses(System.Guid petId)
        {
            // The names cross over here. This method calls the connector's GetDiagnosisList, while
            // GetFullDiagnosisList below calls the connector's GetAllDiagnoses.
            return _diagnosisConnector.GetDiagnosisList(petId);
        }

        public DiagnosisData SearchDiagnosisList(DiagnosisRequestModel request)
        {
            return _diagnosisConnector.SearchDiagnosisList(request);
        }

        public DiagnosisData GetFullDiagnosisList(System.Guid petId)
        {
            return _diagnosisConnector.GetAllDiagnoses(petId);
        }

        public override void ResetManager()
        {
        }
    }
}
