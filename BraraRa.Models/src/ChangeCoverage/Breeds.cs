/*
 * One breed: an integer id, a name, a filter flag and a search string.
 */
namespace BraraRa.Models.ChangeCoverage
{
    public class Breeds
    {
        public string name { get; set; }

        public int id { get; set; }

        public bool isFiltered { get; set; }

        public string friendlySearchString { get; set; }
	}
}
