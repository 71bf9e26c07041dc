/*
 * Groups Breeds entries under a string id and name, with a filter flag for the whole group.
 */
using System.Collections.Generic;

namespace BraraRa.Models.ChangeCoverage
{
    public class BreedAndGroups
    {
        public string id { get; set; }

        public string name { get; set; }

        public List<Breeds> children { get; set; }

        public bool isFiltered { get; set; }
    }
}
