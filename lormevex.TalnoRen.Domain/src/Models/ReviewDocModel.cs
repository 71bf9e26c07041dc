/*
 * An image, heading and sub text tied to a page by a Guid SessionPageId, the same type as
 * InvoiceClaimBaseModel.SessionPageId.
 */
using System;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ReviewDocModel
    {
        public ImageSource ImageSource { get; set; }
        public string Heading { get; set; }
        public string SubText { get; set; }
        public Guid SessionPageId { get; set; }
    }
}
