/*
 * Names an entry point and a pet, whose id is held as a string.
 */
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Models
{
    public class EnterChangeCoverageRequest
    {
        public ChangeCoverageEntryPoint EntryPoint { get; set; }
        public string PetId { get; set; }
    }
}
