/*
 * Declares diagnosis lookups: two keyed by pet id and one search driven by a request model, all
 * returning DiagnosisData.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IDiagnosisConnector
    {
        DiagnosisData GetDiagnosisList(Guid petId);
        DiagnosisData SearchDiagnosisList(DiagnosisRequestModel request);
        DiagnosisData GetAllDiagnoses(Guid petId);
    }
}
