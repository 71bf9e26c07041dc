/*
 * Describes one created claim: ids, pet name, invoice date range and provider, with the pet
 * picture carried as raw bytes.
 */
using System;
using Newtonsoft.Json;

namespace BraraRa.Models.Responses
{
    public class CreatedClaimResponse
    {
        public Guid ClaimId { get; set; }
        public string PetName { get; set; }
        public Guid PetId { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime? InvoiceEndDate { get; set; }
        public byte[] PetPicture { get; set; }
        public string Provider { get; set; }
    }
}
