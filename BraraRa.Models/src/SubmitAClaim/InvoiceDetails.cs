/*
 * Holds invoice dates, total and hospital; the dates and hospital id are nullable and can stay
 * unset, while the total defaults to zero.
 */
using System;

namespace BraraRa.Models.SubmitAClaim
{
    public class InvoiceDetails
    {
        public DateTime? InvoiceDate { get; set; }
        public DateTime? InvoiceEndDate { get; set; }
        public decimal TotalInvoiceAmount { get; set; }
        public Guid? HospitalId { get; set; }
        public string HospitalName { get; set; }
        public string HospitalZipCode { get; set; }
    }
}
