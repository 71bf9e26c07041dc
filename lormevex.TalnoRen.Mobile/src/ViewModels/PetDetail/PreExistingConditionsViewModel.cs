/*
 * Carries one pre-existing condition's first-noted date, name and status for display.
 */
using System;
using lormevex.TalnoRen.Domain.Models;

namespace lormevex.TalnoRen.Mobile.ViewModels.PetDetail
{
    public class PreExistingConditionsViewModel
	{
        public DateTime FirstNoted { get; set; }

        public string Condition { get; set; }

		public string Status { get; set; }
    }
}
