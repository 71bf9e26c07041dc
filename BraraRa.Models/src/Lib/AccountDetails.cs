/*
 * Holds a user account record with a hashed password, a Guid salt, activation and reset state, and
 * lockout counters; each PetDetails entry carries a pet's name, image storage fields and a
 * marketing consent flag.
 */
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Lib
{
    public class AccountDetails
    {
        public string Username { get; set; }
        public byte[] PasswordHash { get; set; }
        public Guid Salt { get; set; }
        public bool IsActive { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ActivationCode { get; set; }
        public bool ResetPassword { get; set; }
        public List<PetDetails> PetDetails { get; set; }
        /// <summary>
        /// LoginAttempts is nullable, so null is distinct from zero attempts, and code reading it
        /// has to handle both cases.
        /// </summary>
        public int? LoginAttempts { get; set; }
        public DateTimeOffset? LastFailedAttempt { get; set; }
    }

    public class PetDetails
    {
        public string PetName { get; set; }
        public string petId { get; set; }
        public string StorageContainer { get; set; }
        public string ProfileImageUrl { get; set; }
        /// <summary>
        /// A pet image can be carried inline as base64 text alongside the URL and storage container
        /// fields.
        /// </summary>
        public string petImageBase64 { get; set; }
        public string FileName { get; set; }
        public bool MarketingApproval { get; set; }
        public long PetPicId { get; set; }
    }
}
