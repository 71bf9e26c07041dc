/*
 * Describes one pet in a change-coverage session. It pairs the current and new PetCoverageData
 * with the pet's profile details, nullable ortho, illness and Acc start dates, and flags that
 * record what changed.
 */
using System;

namespace BraraRa.Models.ChangeCoverage
{
    public class PetData
    {
        /// <summary>
        /// Both coverages use PetCoverageData, so the old and new values sit side by side with the
        /// same fields.
        /// </summary>
        public PetCoverageData CurrentPetCoverage { get; set; }

        public PetCoverageData NewPetCoverage { get; set; }

        public string Name { get; set; }

        public int Age { get; set; }

        public string Sex { get; set; }

        public string Breed { get; set; }

        public bool IsNewPet { get; set; }

        public int PetIndex { get; set; }

        /// <summary>
        /// PetId is a string here, while Breeds uses integer ids.
        /// </summary>
        public string PetId { get; set; }

        public string Species { get; set; }

        public bool SpayNeuter { get; set; }

        public bool ChangedCoverage { get; set; }

        public DateTime? OrthoStartDate { get; set; }

        public DateTime? IllnessStartDate { get; set; }

        public DateTime? AccStartDate { get; set; }

        public bool InsuranceChanged { get; set; }

        public bool WellnessChanged { get; set; }

        public bool WellnessAdded { get; set; }
    }
}
