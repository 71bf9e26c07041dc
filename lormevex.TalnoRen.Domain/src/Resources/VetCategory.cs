/*
 * Names matched case-sensitively by MapClinicToVet; unmatched text becomes None.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum VetCategory
    {
        Visited,
        Zip,
        None,
        Free,
        Preferred,
        Plus
    }
}
