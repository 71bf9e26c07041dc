/*
 * Sorts pages into four lists: invoice, claim, removed and included; nothing here stops a page
 * appearing in more than one.
 */
using BraraRa.Models.SubmitAClaim;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class PagesbyDocumentTypeResponse
    {
        public IList<Page> InvoicePages { get; set; }
        public IList<Page> ClaimPages { get; set; }
        public IList<Page> RemovedPages { get; set; }

        public IList<Page> IncludedPages { get; set; }
    }
}
