/*
 * Fetches diagnosis data under the "Diagnosis" controller name, and each of the three methods
 * returns DiagnosisData from the inherited Post.
 */
using System;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class DiagnosisConnector : ApiConnectionBase, IDiagnosisConnector
  {
    public DiagnosisConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    /// <summary>
    /// GetDiagnosisList and GetAllDiagnoses both send only the pet's Guid as the body and differ
    /// only in the action name they post to.
    /// </summary>
    public DiagnosisData GetDiagnosisList(Guid petId)
    {
      return this.Post<DiagnosisData, Guid>("GetDiagnosisList", petId);
    }

    public DiagnosisData SearchDiagnosisList(DiagnosisRequestModel request)
    {
      return this.Post<DiagnosisData, DiagnosisRequestModel>("SearchDiagnosisList", request);
    }

    public DiagnosisData GetAllDiagnoses(Guid petId)
    {
      return this.Post<DiagnosisData, Guid>("GetAllDiagnoses", petId);
    }

    protected override string ControllerName => "Diagnosis";
  }
}
