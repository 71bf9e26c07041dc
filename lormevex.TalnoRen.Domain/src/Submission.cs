/*
 * Holds one submission's invoice details plus lists of invoice and claim-form models, all freely
 * settable, with the lists null until assigned.
 */
using System.Collections.Generic;
using lormevex.TalnoRen.Domain.Models;
using BraraRa.Models.SubmitAClaim;
using GalaSoft.MvvmLight;

namespace lormevex.TalnoRen.Domain
{
	public class Submission : ISubmission
	{
		#region DataMembers

		public InvoiceDetails InvoiceDetails { get; set; }

		public IList<InvoiceModel> InvoiceList { get; set; }

		public IList<ClaimFormModel> ClaimFormList { get; set; }

		#endregion



	}
}
