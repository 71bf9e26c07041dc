/*
 * Lists the policies held by the PolicyManager and switches the app to the one the user picks. The
 * Policies getter builds its list lazily from PolicyIdandNumbers on first read.
 * PolicySelectedCommand takes the chosen PolicyItem, clears the cache, stores its id and name pair
 * through ISecuredStorage, then builds and initializes the home page and its view model off the UI
 * thread and navigates to it. Storage and cache come in through the constructor, while the
 * manager, page and view model are resolved from the service locator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Home
{
    public class PolicyViewModel : BaseViewModel
    {
        ISecuredStorage _securedStorage;
        ICacheRepository _cache;

        public PolicyViewModel(ISecuredStorage securedStorage, ICacheRepository cache)
        {
            _securedStorage = securedStorage;
            _cache = cache;
        }

        #region Properties
        List<PolicyItem> _policies;
        public List<PolicyItem> Policies
        {
            get
            {
                // The list is built only on the first read. Assigning the property later replaces
                // it and raises the change without rebuilding.
                if (_policies == null)
                {
                    GetPolicies();
                }
                return _policies;
            }
            set
            {
                _policies = value;
                RaisePropertyChanged(nameof(Policies));
            }
        }
        #endregion

        #region private methods

        void GetPolicies()
        {
            // _policies must be set before the loop, because the loop adds through the Policies
            // getter; seeing a non-null field, the getter returns this list instead of calling
            // GetPolicies again.
            _policies = new List<PolicyItem>();
            var policyManager = ServiceLocator.Current.GetInstance<PolicyManager>();

            foreach (var item in policyManager.PolicyIdandNumbers)
            {
                // Each dictionary entry becomes one item, with the key as PolicyID and the value
                // as the name, so a value of 123 shows as "Policy #123".
                Policies.Add(new PolicyItem
                {
                    PolicyName = item.Value,
                    PolicyID = item.Key,
                    PolicyDisplayName = string.Format("Policy #{0}", item.Value)
                }); ;
            }
        }


        #endregion


        #region Control Commands for when a user logs in

        ICommand _policySelectedCmd;
        bool _selectedCmdCanExecute = true;

        public ICommand PolicySelectedCommand
        {
            get
            {
                _policySelectedCmd ??= new Command(HandleSelectedCmd, SelectedCmdCanExecute);
                return _policySelectedCmd;
            }
        }
        private bool SelectedCmdCanExecute(object arg) => _selectedCmdCanExecute;


        private async void HandleSelectedCmd(object selectedPolicy)
        {
            _selectedCmdCanExecute = false;
            try
            {
            SetBusy(Strings.Loading);
            // If the parameter is not a PolicyItem, policyItem is null and the first member access
            // inside the task throws; that exception surfaces at the await and ends in the catch
            // toast.
            var policyItem = selectedPolicy as PolicyItem;

            var homePage = await Task.Run(async () =>
            {
                // The cache is cleared and the new pair saved before InitializeViewModel, so the
                // home view model initializes only after both have happened.
                await _cache.InvalidateAllItems();
                _securedStorage.SaveCurrentPolicyPair(new KeyValuePair<Guid, string>(policyItem.PolicyID, policyItem.PolicyName));
                var page = ServiceLocator.Current.GetInstance<HomePage>();
                var viewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
                await viewModel.InitializeViewModel();
                page.BindingContext = viewModel;
                return page;
            });
            UserDialogs.Toast("Selected policy is  " + policyItem.PolicyName, Domain.Models.Constants.ShortToastSeconds);
            await NavService.InsertAndGoBack(homePage);
            }
            catch (Exception ex)
            {
                UserDialogs.Toast(ex.Message, Domain.Models.Constants.ShortToastSeconds);
            }
            finally
            {
                // The finally block re-enables the flag and clears busy whether navigation
                // succeeded or failed.
                _selectedCmdCanExecute = true;
                IsBusy = false;
            }
        }

        #endregion

    }
}
