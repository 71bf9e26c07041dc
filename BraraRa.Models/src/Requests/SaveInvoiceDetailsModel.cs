/*
 * Carries invoice details for a session; its property names are lower camel case, unlike the other
 * models.
 */
using BraraRa.Models.SubmitAClaim;
using System;

namespace BraraRa.Models.Requests
{
    public class SaveInvoiceDetailsModel
    {
        public Guid sessionId { get; set; }
        public InvoiceDetails invoiceDetails { get; set; }
    }
}
