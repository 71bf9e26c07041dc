/*
 * Fixes InvoiceOrClaim to Invoice and adds two plain flags that raise no change notification.
 */
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Models
{
    public class InvoiceModel : InvoiceClaimBaseModel
    {
        public override InvoiceOrClaim InvoiceOrClaim => InvoiceOrClaim.Invoice;
        public bool PartOfSameInvoice { get; set; }
        public bool InvoiceAlreadyPresent { get; set; }
    }
}
