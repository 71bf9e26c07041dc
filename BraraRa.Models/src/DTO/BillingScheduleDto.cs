/*
 * Holds one billed row as three decimal amounts and a bill date, with no computed relation between
 * the amounts.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class BillingScheduleDto
    {
        public decimal BillAmount { get; set; }
        public decimal InsuranceAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime BillDate { get; set; }
    }
}
