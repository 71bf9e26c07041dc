using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Managers;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    /// <summary>
    /// One claim's status page: the claim picked in a claims list (mapped into SelectedClaim) and
    /// its messages, loaded from the claim's details.
    /// </summary>
    public class ClaimStatusViewModel : BaseViewModel
    {
        private Claim _selectedClaim;
        private List<Message> _messages;

        public Claim SelectedClaim
        {
            get => _selectedClaim;
            set => Set(() => SelectedClaim, ref _selectedClaim, value);
        }

        /// <summary>
        /// The claim's messages, newest first, once its details are loaded.
        /// </summary>
        public List<Message> Messages
        {
            get => _messages;
            set => Set(() => Messages, ref _messages, value);
        }

        /// <summary>
        /// Loads the claim's messages; a failure is logged and leaves the list empty.
        /// </summary>
        public async Task InitializeViewModel()
        {
            SetBusy(Strings.Loading);
            try
            {
                var details = await Task.Run(() => ServiceLocator.Current.GetInstance<ClaimsManager>().GetClaimDetails(SelectedClaim.Id.ToString()));
                Messages = details.Messages;
            }
            catch (Exception ex)
            {
                Messages = new List<Message>();
                Logger.LogError(ex, nameof(ClaimStatusViewModel), nameof(InitializeViewModel));
            }

            IsBusy = false;
        }
    }
}
