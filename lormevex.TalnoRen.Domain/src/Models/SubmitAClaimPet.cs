/*
 * Extends PetPolicyDetails with two description strings and a Valid flag, all plain settable
 * values.
 */
using BraraRa.Models.SubmitAClaim;

namespace lormevex.TalnoRen.Domain.Models
{
    public class SubmitAClaimPet : PetPolicyDetails
    {
        public string StatusDescription { get; set; }

        public string ShortDescription { get; set; }

        public bool Valid { get; set; }
    }
}
