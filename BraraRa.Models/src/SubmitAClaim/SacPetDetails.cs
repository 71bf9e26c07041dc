using System;
using System.Collections.Generic;

namespace BraraRa.Models.SubmitAClaim
{
    /// <summary>
    /// Per-pet claim choices within a session.
    /// </summary>
    public class SacPetDetails
    {
        public Guid PetId { get; set; }
        public string PetName { get; set; }
        public string Species { get; set; }
        public bool IsSelected { get; set; }
        public bool Valid { get; set; }
        public string StatusDescription { get; set; }
        public string ShortDescription { get; set; }

        /// <summary>
        /// The Friendly name value of the Select diagnosises
        /// </summary>
        public List<string> SelectDiagnosisFriendlyNames { get; set; }
        public string AdditionalDiagnosisDetails { get; set; }

        /// <summary>
        /// The Crm Id of the selected diagnosis
        /// </summary>
        public List<string> SelectDiagnosisCrmIds { get; set; }
        public string PetPicString { get; set; }
    }
}
