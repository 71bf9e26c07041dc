/*
 * Card details for one policy, keyed by PolicyId, with the expiry month and year as integers and
 * the number and security code as strings.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class CreditCardModel
    {
        public Guid PolicyId { get; set; }
        public int CreditCardExpirationMonth { get; set; }
        public int CreditCardExpirationYear { get; set; }
        public string CreditCardNumber { get; set; }
        public string CreditCardSecurityCode { get; set; }
    }
}
