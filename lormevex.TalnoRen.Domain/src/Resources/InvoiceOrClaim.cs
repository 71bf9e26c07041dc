/*
 * Page classification, where Unknown is the default zero value.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum InvoiceOrClaim
    {
        Unknown,
        Invoice,
        ClaimForm
    }
}
