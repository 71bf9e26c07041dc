using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.SubmitAClaim
{
	/// <summary>
	/// Persisted claim session document; the lower-case "id" JSON name is kept for the stored
	/// document.
	/// </summary>
	public class SubmitAClaimSessionData
	{
		/// <summary>
		/// Serialized as "id"; renaming it changes the stored shape.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public Guid Id { get; set; }
		public string CreatedBy { get; set; }
		public DateTime CreatedOn { get; set; }

		/// <summary>
		/// Updated on activity, which makes it usable for expiry checks.
		/// </summary>
		public DateTime LastTouched { get; set; }

		public IList<Document> Documents { get; set; }
		
		public Enums.SessionSource Source { get; set; }

		public InvoiceDetails InvoiceDetails { get; set; }

		public string ContactId { get; set; }
		public Enums.SessionState SessionState { get; set; }

		public int InvoiceCount { get; set; }

		/// <summary>
		/// Held apart from SessionState, so both must be set when submitting.
		/// </summary>
		public bool Submitted { get; set; }

		public int TotalPageCount { get; set; }
		
		/// <summary>
		/// Indication that the claims were submitted but an error occurred with one or more of the claims. --
		/// We don't want to re-submit after fixing the error so mark the session as "errored" so the user can't revisit it
		/// </summary>
		public bool Errored { get; set; }

        public IList<SacPetDetails> PetDetails { get; set; }
        /// <summary>
        /// Indicates if the session is valid, derived from a list of all the errors.
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Number of claims, held apart from InvoiceCount and TotalPageCount; nothing here keeps
        /// them in step.
        /// </summary>
        public int ClaimCount { get; set; }
    }
}
