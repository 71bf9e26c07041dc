/*
 * Carries a submission's claim-form pages, invoice pages and invoice details, as filled by
 * MapSessionToSubmission.
 */
using System.Collections.Generic;
using BraraRa.Models.SubmitAClaim;

namespace lormevex.TalnoRen.Domain
{
    public interface ISubmission
    {
        IList<Models.ClaimFormModel> ClaimFormList { get; set; }
        IList<Models.InvoiceModel> InvoiceList { get; set; }
        InvoiceDetails InvoiceDetails { get; set; }
    }
}
