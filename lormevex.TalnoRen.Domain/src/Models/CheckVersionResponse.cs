/*
 * Three independent flags; nothing here keeps Success and Errored from both being true.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class CheckVersionResponse
    {
        public bool ForceUpdate { get; set; }
        public bool Errored { get; set; }
        public bool Success { get; set; }
    }
}
