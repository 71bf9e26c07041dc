/*
 * Models a diagnosis lookup result: DiagnosisResponse wraps DiagnosisData, which holds a list of
 * DiagnosisList entries, each with flags, ids, a usage count and friendly names. DiagnosisList is
 * one entry, not a list.
 */
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class DiagnosisData
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<DiagnosisList> DiagnosisList { get; set; }
        //List of the GUIDs of the pet's previous, accepted diagnosis codes.
        public List<Guid> PreviousDiagnosisCodes { get; set; }
    }

    public class DiagnosisList
    {
        public bool PreviousDiagnosis { get; set; }
        public bool CommonDiagnosis { get; set; }
        public string DiagnosisName { get; set; }
        public int DiagnosisId { get; set; }
        /// <summary>
        /// Each entry carries two ids: the int DiagnosisId and the Guid CrmDiagnosisId.
        /// </summary>
        public Guid CrmDiagnosisId { get; set; }
        public int UsageCount { get; set; }
        public List<DiagnosisFriendlyName> DiagnosisFriendlyNames { get; set; }
    }

    public class DiagnosisFriendlyName
    {
        public string FriendlyDescription { get; set; }
    }

    public class DiagnosisResponse
    {
        public DiagnosisData DiagnosisData { get; set; }
    }
}
