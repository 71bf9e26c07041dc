/*
 * Supplies a pet's current details and the choices for editing them during a coverage change:
 * valid-value dictionaries for species, gender, spay/neuter and Cushings, breed lists split into
 * dog and cat, age options, and the renewal date.
 */
using BraraRa.Models.ChangeCoverage;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class GetChangeCoveragePetInformationResponse
    {
        public int PolicyType { get; set; }
        public List<string> ValidationMessages { get; set; }
        public string PetName { get; set; }
        public string Species { get; set; }
        public string Breed { get; set; }
        public string Gender { get; set; }
        public string SpayNeuter { get; set; }
        /// <summary>
        /// DateOfBirth is nullable but Age is a plain int, so an unset Age reads as zero.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }
        public int PetIndex { get; set; }
        public Dictionary<string, string> SpeciesValidValues { get; set; }
        public Dictionary<string, string> GenderValidValues { get; set; }
        public Dictionary<string, string> SpayNeuterValidValues { get; set; }
        public Dictionary<string, string> CushingsValidValues { get; set; }
        public List<BreedAndGroups> DogBreeds { get; set; }
        public List<BreedAndGroups> CatBreeds { get; set; }
        public DateTime RenewalDate { get; set; }
        public Dictionary<string, int> AgeOptions { get; set; }
        public int Age { get; set; }
    }
}
