/*
 * Models an uploaded document and its pages; each new instance gets a fresh Guid and a local-time
 * CreatedOn.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.SubmitAClaim
{
	public class Document
	{
		public Document()
		{
			Id = Guid.NewGuid();
			CreatedOn = DateTime.Now;
		}

		public Guid Id { get; set; }
		public string Name { get; set; }
		public DateTime CreatedOn { get; set; }
		public IList<Page> Pages { get; set; }
		public int FileSize { get; set; }
	}
}
