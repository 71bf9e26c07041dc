/*
 * Carries bank account and routing numbers as strings for a policy's electronic transfer, which
 * keeps any leading zeros.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class EFTModel
    {
        public Guid PolicyId { get; set; }
        public string EftBankAccountNumber { get; set; }
        public string EftBankRoutingNumber { get; set; }
    }
}
