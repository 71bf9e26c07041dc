/*
 * Lists one pet's claims grouped by review status for the full claims page. InitializeViewModel
 * must run after ClaimsPetItem is set. It titles the page with the pet name and turns each status
 * group into a ClaimsforStatusItem, which shares the pet item's parent for busy state.
 */
using lormevex.TalnoRen.Domain.Models;
using System;
using System.Linq;
using System.Windows.Input;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    public class ClaimsforPetViewModel : BaseViewModel
    {
        private System.Collections.ObjectModel.ObservableCollection<ClaimsforStatusItem> _ClaimsforStatusItemList;

        public ClaimsforPetItem ClaimsPetItem { get; set; }
        public void InitializeViewModel()
        {
            ClaimsforStatusItemList = new System.Collections.ObjectModel.ObservableCollection<ClaimsforStatusItem>();
            ViewTitle = $"{"Claims for"} {ClaimsPetItem.PetName}";

            RaisePropertyChanged(nameof(InitializeViewModel));
            if (ClaimsPetItem.ClaimsList != null)
            {
                // Groups by ReviewStatus.TemporaryTitle in key order, e.g. titles Paid, Open, Paid
                // give an Open group of one, then a Paid group of two; a claim with a null
                // ReviewStatus throws here.
                foreach (var claimStatus in ClaimsPetItem.ClaimsList.OrderBy(claimItem => claimItem.ReviewStatus.TemporaryTitle).GroupBy(claimItem => claimItem.ReviewStatus.TemporaryTitle).OrderBy(claimGroup => claimGroup.Key).Select(claimGroup => new Grouping<string, Claim>(claimGroup.Key, claimGroup)))
                {
                    ClaimsforStatusItemList.Add(new ClaimsforStatusItem()
                    {
                        Status = claimStatus.Key,
                        IsTitleVisible = !String.IsNullOrEmpty(claimStatus.Key),
                        ClaimsList = claimStatus,
                        ParentContext = this.ClaimsPetItem.ParentContext
                    });

                }
            }

        }



        public System.Collections.ObjectModel.ObservableCollection<ClaimsforStatusItem> ClaimsforStatusItemList
        {
            get
            {
                return _ClaimsforStatusItemList;
            }

            set
            {
                // Null assignments are ignored, so the list keeps its previous value.
                if (value != null)
                {
                    _ClaimsforStatusItemList = value;
                    RaisePropertyChanged(nameof(ClaimsforStatusItemList));
                }
            }
        }

        private string _ViewTitle;
        public string ViewTitle
        {
            get
            {
                return _ViewTitle;
            }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged(nameof(ViewTitle));
            }
        }
    }
}
