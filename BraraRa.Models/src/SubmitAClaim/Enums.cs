namespace BraraRa.Models.SubmitAClaim
{
	namespace Enums
	{
		/// <summary>
		/// Values are numeric on the wire, so keep existing numbers when adding members.
		/// </summary>
		public enum SessionSource
		{
			TalnoRenWeb = 0,
			TalnoRenMobileApp = 1
		}

		public enum DocumentCategory
		{
			/// <summary>
			/// Negative values mark pages not classed as a claim form or invoice; 2 is not used.
			/// </summary>
			Other = -2,
			Undetermined = -1,
			ClaimForm = 1,
			Invoice = 3,
			MedicalRecords = 4
		}

		/// <summary>
		/// The numbers are stored in session data, so reordering or renumbering breaks saved
		/// sessions.
		/// </summary>
		public enum SessionState {
			// Errored
			Errored = -1,
			
			NeedsInvoiceDetails = 0,

			// Go to TakeAPicture.html
			NoDocumentsUploaded = 1,

			// Review Documents
			ReviewDocuments = 2,

			// Page Review: Select Pets
			SelectPets = 3,
			/// <summary>
			/// Follows SelectPets in numbering.
			/// </summary>
			AddDiagnosis = 4,

			// Ready to Submit: Error Message Page
			ReadyToSubmit = 5,

			// The multi-session has been submitted and claims were created.
			Submitted = 6,

			/// <summary>
			/// States 7 to 9 come after Submitted numerically, so numeric order is not the flow
			/// order.
			/// </summary>
			DocumentsNeedReviewed = 7,
			InvoiceMissing = 8,
			ClaimMissing = 9,
			Unknown = 10,
			Valid = 11
		}

		public enum ImageType
		{
			FullSize = 0,
			LargeThumbnail = 1,
			MediumThumbnail = 2,
			SmallThumbnail = 3
		}

		public enum PageStatus
		{
			Update = 0,
			View = 1,
			Back = 2
		}
	}
}
