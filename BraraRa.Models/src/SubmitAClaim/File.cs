/*
 * Describes a stored file by Guid, name and int size.
 */
using System;

namespace BraraRa.Models.SubmitAClaim
{
	public class File
	{
		public Guid FileId { get; set; }
		public string FileName { get; set; }
		public int FileSize { get; set; }
	}
}
