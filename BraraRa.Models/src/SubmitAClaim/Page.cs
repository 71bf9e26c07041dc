/*
 * Models one page image with its category, barcode, assigned pet and review flags. Legible is a
 * nullable bool, so null differs from false, and both page numbers may be unset.
 */
using Newtonsoft.Json;
using System;

namespace BraraRa.Models.SubmitAClaim
{
	public class Page
	{
		public Guid Id { get; set; }
		public DateTime CreatedOn { get; set; }
		public Enums.DocumentCategory DocumentCategory { get; set; }
		public byte[] Image { get; set; }
		public string Barcode { get; set; }
		public Guid? PetId { get; set; }
		public string PetName { get; set; }
		public bool? Legible { get; set; }
		public bool Removed { get; set; }
		public int? OriginalDocPageNumber { get; set; }
		public int? SessionPageNumber { get; set; }
		public bool Reviewed { get; set; }
	}
}
