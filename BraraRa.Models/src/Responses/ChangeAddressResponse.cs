/*
 * Returns the outcome of an address change: whether it needs confirmation, the pet parent, prior
 * and new insurance and wellness totals with first bills, modality, and validation errors.
 */
using BraraRa.Models.DTO;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
	public class ChangeAddressResponse
	{
		public bool NeedsConfirmation { get; set; }
		public AddressPetParentDto PetParent { get; set; }
		public decimal PriorInsuranceTotal { get; set; }
		public decimal InsuranceTotal { get; set; }
		public decimal InsuranceFirstBill { get; set; }
		public decimal PriorWellnessTotal { get; set; }
		public decimal WellnessTotal { get; set; }
		public decimal WellnessFirstBill { get; set; }
		public string Modality { get; set; }
		public List<string> ValidationErrors { get; set; }
	}
}
