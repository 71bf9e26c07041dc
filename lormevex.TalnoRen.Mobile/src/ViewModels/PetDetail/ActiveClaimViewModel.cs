/*
 * Holds display data for one active claim, such as its number, service dates, provider and review
 * status, and turns its attached messages into an alert text.
 */
using System;
using System.Collections.Generic;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.ViewModels.PetDetail
{
    public class ActiveClaimViewModel
    {
        public ActiveClaimViewModel()
        {
            Messages = new List<Message>();
        }

        public string Number { get; set; }

        public DateTime StartOfService { get; set; }

        public DateTime ServiceDate { get; set; }

        public string ProviderName { get; set; }

        public ClaimReview ReviewStatus { get; set; }

		/// <summary>
		/// True only when MessageAlert is non-empty, which happens exactly when Messages has at
		/// least one entry.
		/// </summary>
		public bool MessageAlertIconVisible => MessageAlert != "";

		public string MessageAlert
        {
            get
            {
                if (Messages.Count > 0)
                {
                    // For three messages this yields "3 " followed by the localized read-status
                    // string.
                    return $"{Messages.Count} {Strings.MessageReadStatus}";
                }

                return "";
            }
        }

        public List<Message> Messages { get; set; }
    }

}
