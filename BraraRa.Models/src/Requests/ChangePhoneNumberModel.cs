/*
 * Carries a new phone number for the policy given by PolicyId.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class ChangePhoneNumberModel
    {
        public Guid PolicyId { get; set; }
        public string PhoneNumber { get; set; }
    }
}
