/*
 * Carries a list of vets as strings; the list starts null.
 */
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Dto
{
    public class VetSearchDto
    {
        public List<string> VetList { get; set; }
    }
}
