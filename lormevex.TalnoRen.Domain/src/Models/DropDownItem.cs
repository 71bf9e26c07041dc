/*
 * A string key and display value pair with no logic.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class DropDownItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
