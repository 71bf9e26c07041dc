/*
 * Sets a policy's reimbursement method as an integer code, plus the bank account type, account
 * number and routing number as strings.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class ReimbursementModel
    {
        public Guid PolicyId { get; set; }
        public int ReimbursementMethod { get; set; }
        public string EftBankAccountType { get; set; }
        public string EftBankAccountNumber { get; set; }
        public string EftBankRoutingNumber { get; set; }
    }
}
