/*
 * Unit tests of domain helpers run without the app or the portal: currency text parsing, mapping a
 * portal clinic to a claim vet, and mapping a claim session to a submission.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BraraRa.Models.SubmitAClaim;
using BraraRa.Models.SubmitAClaim.Enums;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Resources;
using Xunit;

namespace TalnoRen.Tests
{
    public class DomainRulesTests
    {
        [Theory]
        [InlineData("12.3", true)]
        [InlineData("$1,200.50", true)]
        [InlineData("12", true)]
        [InlineData("12.345", false)]
        [InlineData("1.2.3", false)]
        [InlineData("abc", false)]
        public void IsCurrencyText_accepts_amounts_with_at_most_two_decimals(string text, bool expected)
        {
            // Culture is pinned to en-US because "$1,200.50" is parsed with the culture's currency
            // symbol and separators; the finally block restores it so that other tests are
            // unaffected.
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try { Assert.Equal(expected, text.IsCurrencyText()); }
            finally { CultureInfo.CurrentCulture = previous; }
        }

        [Theory]
        [InlineData("Preferred", VetCategory.Preferred)]
        [InlineData("Plus", VetCategory.Plus)]
        [InlineData("Zip", VetCategory.Zip)]
        [InlineData("Unheard", VetCategory.None)]
        public void MapClinicToVet_reads_the_portal_category_the_claim_vet_list_filters_on(string category, VetCategory expected)
        {
            // A category the mapping does not know, such as Unheard, falls back to
            // VetCategory.None.
            Assert.Equal(expected, new Clinic { Name = "Vet", Category = category }.MapClinicToVet().Category);
        }

        [Fact]
        public void MapSessionToSubmission_keeps_reviewed_pages_and_numbers_invoices_across_documents()
        {
            // Builds a page with a new Id; a page is reviewed and not removed unless told
            // otherwise.
            Page P(DocumentCategory category, bool reviewed = true, bool removed = false) =>
                new Page { Id = Guid.NewGuid(), DocumentCategory = category, Reviewed = reviewed, Removed = removed };
            var claimForm = P(DocumentCategory.ClaimForm);
            var session = new SubmitAClaimSessionData
            {
                InvoiceDetails = new InvoiceDetails(),
                Documents = new List<Document>
                {
                    new Document { Pages = new List<Page> { P(DocumentCategory.Invoice), P(DocumentCategory.Invoice, reviewed: false), claimForm } },
                    new Document { Pages = new List<Page> { P(DocumentCategory.Invoice, removed: true), P(DocumentCategory.Invoice) } }
                }
            };

            // Traced: the first document has a reviewed invoice, an unreviewed one and the claim
            // form, and the second has a removed invoice and a reviewed one. Only the two reviewed
            // invoices that were not removed are kept, numbered Page 1 and Page 2 across both
            // documents.
            var submission = session.MapSessionToSubmission();

            Assert.Equal(new[] { $"{Strings.Page} 1", $"{Strings.Page} 2" }, submission.InvoiceList.Select(i => i.EditTextLine2));
            var form = Assert.Single(submission.ClaimFormList);
            // The claim form keeps its session page Id, and is expected to be flagged for review
            // with the not-eligible message.
            Assert.Equal(claimForm.Id, form.SessionPageId);
            Assert.True(form.NeedsReviewed);
            Assert.Equal(Strings.NotEligibleAtDate, form.ErrorMessage);
        }
    }
}
