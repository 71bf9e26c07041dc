/*
 * Drives the invoice-details step of claim submission. It collects the service date or dates, the
 * provider and the invoice amount, validates them, and saves them through SubmitAClaimManager. It
 * then initializes the upload view model and navigates to the upload step. InitializeViewModel
 * must run first: it loads the session, fetches providers for the zip code, and builds the
 * validation objects and the zip regex that the commands later use. Provider search uses three
 * lists: OriginalVetList holds every fetched provider, FilteredVetList holds the Preferred and
 * Plus subset, and VetList is the bound view that SpawnSortedVetList rebuilds whenever SearchText
 * changes. Commands share CanExecuteCommands and the busy state, turning both off while their work
 * runs.
 */
using Acr.UserDialogs;
using CommonServiceLocator;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.Validation;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using lormevex.TalnoRen.Domain.Helpers;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitDetailsViewModel : SubmitAClaimBaseViewModel
    {
        /// <summary>
        /// CreateValidations copies this into the date rule, so it must be set first.
        /// InitializeViewModel reads it from SubmitAClaimManager just before building the rules.
        /// Because DateTime is a value type, later changes to this field do not reach an existing
        /// rule.
        /// </summary>
        DateTime EarliestClaimDate;
        private DateTime _toDateMinimumDate;

        /// <summary>
        /// Lower bound for the end-date picker. The FromDate setter copies each new start date
        /// here, so an end date earlier than the start cannot be picked.
        /// </summary>
        public DateTime ToDateMinimumDate
        {
            get => _toDateMinimumDate; set
            {
                Set(() => ToDateMinimumDate, ref _toDateMinimumDate, value);
            }
        }

        /// <summary>
        /// Every provider fetched for the current zip code; only searches of four or more
        /// characters read it.
        /// </summary>
        public List<Vet> OriginalVetList { get; set; } = new List<Vet>();
        /// <summary>
        /// The Preferred and Plus subset of OriginalVetList, shown when the search text is empty
        /// and filtered for searches of up to three characters.
        /// </summary>
        public List<Vet> FilteredVetList { get; set; } = new List<Vet>();
        public ICommand _tooltipCmd;
        public ICommand TooltipCmd =>
            _tooltipCmd ?? (_tooltipCmd = new Command(HandleTooltipCmd));

        private async void HandleTooltipCmd(object obj)
        {
            await UserDialogs.AlertAsync(Strings.Thetotalisthefull, Strings.InvoiceAmount, Strings.CLOSE);
        }

        private ICommand _nextBtnCmd;
        public ICommand NextBtnCmd =>
            _nextBtnCmd ?? (_nextBtnCmd = new Command(HandleNextBtnCmd, NextBtnCmdCanExecute));

        /// <summary>
        /// Always true, so unlike the other commands the Next button does not follow
        /// CanExecuteCommands; HandleNextBtnCmd turns CanExecuteCommands off and back on itself.
        /// </summary>
        private bool NextBtnCmdCanExecute(object arg)
        {
            return true;
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                Set(() => ErrorMessage, ref _errorMessage, value);
            }
        }
        /// <summary>
        /// Validates on the UI thread first and returns early, clearing the busy state, when any
        /// field fails. Otherwise it builds InvoiceDetails and saves them on a background task,
        /// then prepares the upload step and navigates to it. Any exception from the save, the
        /// upload model's initialization or the navigation is logged and shown as the default
        /// error. Busy state and command gating are reset afterwards.
        /// </summary>
        private async void HandleNextBtnCmd(object obj)
        {
            SetBusy(Strings.Saving);
            CanExecuteCommands = false;
            if (!Validate())
            {
                //Need to get out of busy
                IsBusy = false;
                CanExecuteCommands = true;
                return;
            }

            try
            {
                // Exceptions thrown inside the task surface at this await and reach the catch
                // below.
                await Task.Run(async () =>
                {
                    var iDetails = new InvoiceDetails();
                    // A null end date marks a single-day invoice; InitializeViewModel reads a null
                    // or default end date back as single-day.
                    if (SingleTF)
                    {
                        //Invoice is For One Day
                        iDetails.InvoiceEndDate = null;
                    }
                    else
                    {
                        //invoice is for multiple days
                        iDetails.InvoiceEndDate = ToDate;
                    }

                    iDetails.InvoiceDate = FromDate;
                    iDetails.HospitalName = _selectedVet.Name;
                    // Free-text providers carry the Guid.Empty string as their id, so they are
                    // saved with an empty HospitalId, which InitializeViewModel later treats as
                    // having no id. An id that is not a GUID string makes Guid.Parse throw, ending
                    // in the catch below.
                    iDetails.HospitalId = Guid.Parse(_selectedVet.VetinaryId);
                    iDetails.HospitalZipCode = ZipString;
                    iDetails.TotalInvoiceAmount = _dollarAmount;
                    await SubmitAClaimManager.SaveInvoiceDetails(iDetails);
                });

                // The upload view model comes from the service locator and is initialized before
                // navigation, so the page opens with its data loaded.
                var submitUploadViewModel = ServiceLocator.Current.GetInstance<SubmitUploadViewModel>();
                await Task.Run(async () => { await submitUploadViewModel.InitializeViewModel(); });
                await NavService.NavigateAsync<SubmitUploadPage, SubmitUploadViewModel>(submitUploadViewModel, true);
            }
            catch (Exception ex)
            {
                ErrorMessage = Strings.DefaultError;
                Logger.LogError(ex, nameof(SubmitDetailsViewModel), nameof(HandleNextBtnCmd));
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }

        public bool DollarBehaviorIsValid { get; set; }
        /// <summary>
        /// Always reads 1; the setter discards its value.
        /// </summary>
        public int CurrentNumber { get => 1; private set { } }



        private ICommand _singleCmd;
        public ICommand SingleCmd =>
            _singleCmd ?? (_singleCmd = new Command(HandleSingleCmd));

        /// <summary>
        /// Switching to single-day clears the end date to DateTime.MinValue and re-checks the start
        /// date. When the start date passes, it is marked valid, so a same-dates error left from
        /// multi-day mode is cleared.
        /// </summary>
        private void HandleSingleCmd(object obj)
        {
            ToDate = new DateTime();

            if (InvoiceDateValidation != null && InvoiceDateValidation.Validate(FromDate))
                InvoiceDateValidation.IsValid = true;

        }

        private ICommand _multiCmd;
        public ICommand MultiCmd =>
            _multiCmd ?? (_multiCmd = new Command(HandleMultiCmd));

        /// <summary>
        /// Proposes an end date when switching to multi-day. Example: a start on the 3rd, when
        /// today is the 10th, gives an end on the 4th. A start dated today gives an end equal to
        /// the start, which the same-dates checks flag until a later date is chosen.
        /// </summary>
        private void HandleMultiCmd(object obj)
        {
            // Compares calendar days only, so a start date that carries a time of day still counts
            // as today.
            if (FromDate.Date != DateTime.Today.Date)
            {
                ToDate = FromDate.AddDays(1);
            }
            else
            {
                ToDate = FromDate;
            }
        }


        private bool _singleTF;
        public bool SingleTF { get => _singleTF; set { Set(() => SingleTF, ref _singleTF, value); } }

        private ICommand _changeZipCmd;
        public ICommand ChangeZipCmd =>
            _changeZipCmd ?? (_changeZipCmd = new Command(HandleChangeZipCommand, ChangeZipCommandCanExecute));

        private bool ChangeZipCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        private string _zipString;
        public string ZipString
        {
            get => _zipString;
            set
            {
                if (_zipString == value)
                    return;
                _zipString = value;
                RaisePropertyChanged("ZipString");
            }
        }

        /// <summary>
        /// Built by CreateValidations, so it is null until InitializeViewModel has run;
        /// HandleChangeZipCommand depends on it.
        /// </summary>
        private Regex _zipCodeRegex;

        /// <summary>
        /// Prompts for a new zip code, prefilled with the current one. Cancelling, or entering the
        /// current zip again, changes nothing. A value that is not exactly five digits marks the
        /// provider as invalid and closes the open list. A new valid zip reloads the provider lists
        /// on a background task and opens the search list. Command gating is restored at the end
        /// whether or not an error was caught.
        /// </summary>
        private async void HandleChangeZipCommand(object obj)
        {
            CanExecuteCommands = false;


            var cfg = new PromptConfig
            {
                Placeholder = Strings.EnterCityState,
                OkText = Strings.UPDATE,
                CancelText = Strings.CANCEL,
                Title = Strings.Findyourprovider,
                Message = Strings.Ifyourenotseeing,
                Text = ZipString
            };

            try
            {
                ErrorMessage = null;
                var result = await UserDialogs.PromptAsync(cfg);
                if (result != null && result.Ok)
                {
                    // Example: "12345" passes the regex, while "1234", "12345-6789" and blank
                    // input fail.
                    if (string.IsNullOrWhiteSpace(result.Value) || !_zipCodeRegex.IsMatch(result.Value))
                    {
                        //invalid
                        SelectedVetValidation.IsValid = false;
                        SelectedVetValidation.ErrorMessage = "Please enter a 5 digit zip code.";

                        //If the list is displayed with the new prompt canceled
                        if (ShowList)
                            CloseSearchPopupCmd.Execute(null);
                    }
                    else if (result.Value != ZipString) // the zipcode was valid.  We need to do a vet server call
                    {
                        SelectedVetValidation.IsValid = true;
                        //Set the zip code in text in case we return back to this view.  
                        ZipString = result.Value;
                        // The busy indicator covers the server call and is cleared after the task
                        // completes, including when the inner catch has handled an error.
                        SetBusy(Strings.Loading);

                        //Call the server to get the new list of vetrinary facilities
                        await Task.Run(async () =>
                        {
                            try
                            {
                                // On success, VetList becomes the Preferred and Plus subset for
                                // the new zip.
                                await CreateVetLists(ZipString);
                                if (!ShowList)
                                {
                                    // Showing the list changes bound properties, so the search
                                    // command runs on the main thread rather than on this
                                    // background task.
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        SearchCmd.Execute(null);
                                    });
                                }

                            }
                            catch (Exception e)
                            {
                                // Errors here are logged and reported through the provider
                                // validation rather than rethrown, so the outer catch does not run
                                // for them.
                                Logger.LogError(e, nameof(SubmitDetailsViewModel), nameof(HandleChangeZipCommand));
                                SelectedVetValidation.IsValid = false;
                                SelectedVetValidation.ErrorMessage = Strings.DefaultError;

                            }
                        });

                        IsBusy = false;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitDetailsViewModel), nameof(HandleChangeZipCommand));
                ErrorMessage = Strings.DefaultError;
                IsBusy = false;
            }
            CanExecuteCommands = true;
        }

        private ICommand _searchCmd;
        public ICommand SearchCmd => _searchCmd ??
            (_searchCmd = new Command(HandleSearchBtnCmdAsync, SearchBtnCmdCanExecute));

        private bool SearchBtnCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Opens the provider list, waits about 100 ms, then requests focus on the search text.
        /// SearchImgCmd does the same without the delay.
        /// </summary>
        private async void HandleSearchBtnCmdAsync(object obj)
        {
            CanExecuteCommands = false;
            ShowList = true;
            await Task.Run(() => Task.Delay(100));
            SearchTextFocused = true;
            CanExecuteCommands = true;
        }

        private ICommand _clearSearchTextCmd;

        public ICommand ClearSearchTextCmd =>
            _clearSearchTextCmd ??
            (_clearSearchTextCmd = new Command(HandleClearSearchTextCmd, ClearSearchTextCmdCanExecute));

        private bool ClearSearchTextCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        private void HandleClearSearchTextCmd(object obj)
        {
            // Goes through the SearchText setter, so the list is rebuilt for an empty search:
            // either the Preferred and Plus list, or a single blank-named placeholder.
            SearchText = "";
        }

        private ICommand _searchImageCmd;

        public ICommand SearchImgCmd =>
            _searchImageCmd ??
            (_searchImageCmd = new Command(HandleSearchImgBtnCmd, SearchImgBtnCmdCanExecute));

        private bool SearchImgBtnCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        private void HandleSearchImgBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            ShowList = true;
            SearchTextFocused = true;
            CanExecuteCommands = true;
        }

        private ICommand _closeSearchPopupCmd;

        public ICommand CloseSearchPopupCmd =>
            _closeSearchPopupCmd ??
            (_closeSearchPopupCmd = new Command(HandleCloseSearchPopupCmd, CloseSearchPopupCanExecute));

        private bool CloseSearchPopupCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        private void HandleCloseSearchPopupCmd(object obj)
        {
            CanExecuteCommands = false;
            ShowList = false;
            SearchTextFocused = false;
            CanExecuteCommands = true;
        }

        private bool _searchTextFocused;

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same, so setting
        /// true again re-signals the view.
        /// </summary>
        public bool SearchTextFocused
        {
            get => _searchTextFocused;
            set
            {
                _searchTextFocused = value;
                RaisePropertyChanged("SearchTextFocused");
            }
        }
        private string _searchIconText = IcoMoon.IMSearch;

        public string SearchIconText
        {
            get => _searchIconText; set
            {
                _searchIconText = value;
                RaisePropertyChanged("SearchIconText");
            }
        }

        private string _searchText;
        /// <summary>
        /// Each distinct value rebuilds VetList through SpawnSortedVetList; an unchanged value
        /// returns early and does nothing.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (value == _searchText)
                    return;
                _searchText = value;
                RaisePropertyChanged("SearchText");
                SpawnSortedVetList();
            }
        }

        private IList<Vet> _vetList;
        public IList<Vet> VetList
        {
            get
            {
                // Never returns null: a missing list is replaced with an empty one on first read.
                if (_vetList == null)
                    _vetList = new List<Vet>();

                return _vetList;
            }
            set
            {
                // Compares by reference, so assigning the same list instance again raises no
                // notification.
                if (_vetList == value)
                    return;

                _vetList = value;
                RaisePropertyChanged("VetList");
            }
        }

        private bool _showList;
        public bool ShowList
        {
            get => _showList;
            set
            {
                if (_showList == value)
                    return;

                _showList = value;
                RaisePropertyChanged("ShowList");
            }
        }

        /// <summary>
        /// Rebuilds VetList from the current SearchText. Empty text shows FilteredVetList, or a
        /// blank-named "no providers" placeholder when that list is empty. Text of up to three
        /// characters filters FilteredVetList by substring. Four or more characters search
        /// OriginalVetList: names starting with the text come first, then at most 25 names that
        /// only contain it. If no name equals the text, a free-text entry with that name and the
        /// Guid.Empty id is appended, so a provider missing from the list can still be chosen.
        /// </summary>
        private void SpawnSortedVetList()
        {
            //First Remove any vet that had an id == to Guid.Empty id.  this is duplicated on the server, and we don't want it.
            try
            {
                // Only the first Guid.Empty entry is removed. VetList may be the same list
                // instance as FilteredVetList, in which case this removal also changes
                // FilteredVetList.
                Vet vetRemove = VetList.FirstOrDefault(a => a.VetinaryId == Guid.Empty.ToString());
                if (vetRemove != null)
                    VetList.Remove(vetRemove);
            }
            catch (Exception e)
            {
                //Object to remove was not found.
            }


            if (string.IsNullOrEmpty(SearchText))
            {

                if (FilteredVetList.Count > 0)
                {

                    // Assigns the shared instance, not a copy, so later Add or Remove calls on
                    // VetList also change FilteredVetList.
                    VetList = FilteredVetList;
                    return;
                }
                else
                {
                    VetList = new List<Vet>();
                    VetList.Add(new Vet()
                    {
                        Name = "",
                        VetinaryId = Guid.Empty.ToString(),
                        ExplanationText = Strings.NoProvidersAvailable,
                        Category = VetCategory.Free

                    });
                    return;
                }

            }
            else if (SearchText.Length > 3)
            {
                //Gather results that start with the search text (most accurate)
                var _vetlist = OriginalVetList.Where(v => v.Name.StartsWith(SearchText, StringComparison.CurrentCultureIgnoreCase)).ToList();

                //Gather results that contain the search text in an order.
                //Take is to prevent a huge result set.
                _vetlist.AddRange(

                    OriginalVetList.Where(v => !v.Name.StartsWith(SearchText, StringComparison.CurrentCultureIgnoreCase) &&
                    v.Name.ToLower().Contains(SearchText.ToLower())).Take(25).ToList());

                // Example: for "Oakw", "Oakwood Clinic" comes from the starts-with query and
                // "North Oakwood Vet" from the contains query. A name matches at most one of the
                // two queries, so no provider appears twice.
                VetList = _vetlist;

            }
            else
            {
                if (FilteredVetList.Count > 0)
                {

                    // Lowercasing both sides makes this a case-insensitive substring match; for
                    // example, "oak" matches "Big Oak Animal Hospital".
                    VetList = FilteredVetList.Where(v => v.Name.ToLower().Contains(SearchText.ToLower())).ToList();
                }
                else
                {
                    VetList = new List<Vet>();
                }

            }

            //if servertext isn't empty, and we didn't see it's exact match in the list, add it.
            if (SearchText.Length > 3 && VetList.Count(a => a.Name.Equals(SearchText, StringComparison.CurrentCultureIgnoreCase)) == 0)
            {
                // The free-text entry uses the typed text as its name, so HandleListSelectionCmd
                // accepts it, and its Guid.Empty id is what HandleNextBtnCmd saves as HospitalId.
                VetList.Add(new Vet()
                {
                    Name = SearchText,
                    VetinaryId = Guid.Empty.ToString(),
                    ExplanationText = Strings.VetNotFoundExplanationText,
                    Category = VetCategory.Free

                });
            }
            else if (SearchText.Length <= 3 && VetList.Count == 0)
            {
                // This placeholder has a blank name, so HandleListSelectionCmd ignores taps on it
                // and it never becomes the selected provider.
                VetList.Add(new Vet()
                {
                    Name = "",
                    VetinaryId = Guid.Empty.ToString(),
                    ExplanationText = Strings.NoProvidersAvailable,
                    Category = VetCategory.Free

                });
            }
        }

        /// <summary>
        /// Created by CreateValidations, so it is null until InitializeViewModel has run; Validate
        /// and HandleChangeZipCommand need it to be set.
        /// </summary>
        public ValidationObject<Vet> SelectedVetValidation { get; set; }
        private Vet _selectedVet;
        /// <summary>
        /// Only a provider with a non-blank name updates the view. Its name is written straight to
        /// the search-text field, skipping the SearchText setter so the list is not refiltered;
        /// then the list is hidden and the selection is validated. A null or blank-named value is
        /// stored silently with no notification, which InitializeViewModel uses to reset the
        /// selection.
        /// </summary>
        public Vet SelectedVet
        {
            get => _selectedVet;
            set
            {
                _selectedVet = value;
                if (_selectedVet != null && !string.IsNullOrWhiteSpace(_selectedVet.Name))
                {
                    _searchText = _selectedVet.Name;
                    RaisePropertyChanged("SearchText");
                    ShowList = false;
                    SearchIconText = IcoMoon.IMSearch;
                    RaisePropertyChanged("SelectedVet");
                    SelectedVetValidation?.Validate(value);
                }
            }
        }

        private ICommand _closeListNewZipCmd;
        public ICommand CloseListNewZipCmd =>
            _closeListNewZipCmd ?? (_closeListNewZipCmd = new Command(HandleCloseListNewZipCmd, HandleCloseListNewZipCmdCanExecute));

        private bool HandleCloseListNewZipCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Forwards to ChangeZipCmd with the same parameter, so closing the list this way opens the
        /// zip prompt.
        /// </summary>
        private void HandleCloseListNewZipCmd(object obj)
        {
            ChangeZipCmd.Execute(obj);
        }

        public ValidationObject<DateTime> InvoiceDateValidation { get; set; }
        private DateTime _fromDate;
        /// <summary>
        /// Set returns false when the value is unchanged, so nothing below runs in that case. Each
        /// new start date also becomes the end-date minimum. In multi-day mode it is checked
        /// against ToDate, and equal dates override a passing date check with the same-dates error.
        /// </summary>
        public DateTime FromDate
        {
            get => _fromDate; set
            {
                if (!Set(() => FromDate, ref _fromDate, value))
                    return;


                ToDateMinimumDate = value;

                if (InvoiceDateValidation != null)
                {
                    bool valid = InvoiceDateValidation.Validate(FromDate);

                    if (!SingleTF)
                    {
                        if (valid)
                        {
                            if (ToDate == FromDate)
                            {
                                InvoiceDateValidation.IsValid = false;
                                InvoiceDateValidation.ErrorMessage = Strings.SameMultiDayInvoiceDates;
                            }
                        }
                    }
                }

            }
        }

        private DateTime _toDate;
        public DateTime ToDate
        {
            // Unlike the other setters, the checks below run even when the value is unchanged, so
            // reassigning an equal end date re-applies the same-dates error in multi-day mode. The
            // comparison uses the full DateTime, including the time of day.
            get => _toDate; set
            {
                if (_toDate != value)
                {
                    _toDate = value;
                    RaisePropertyChanged("ToDate");
                }

                if (!SingleTF)
                {
                    if (InvoiceDateValidation != null)
                    {
                        bool valid = InvoiceDateValidation.Validate(FromDate);

                        if (valid)
                        {
                            if (value == FromDate)
                            {
                                InvoiceDateValidation.IsValid = false;
                                InvoiceDateValidation.ErrorMessage = Strings.SameMultiDayInvoiceDates;
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Checks the parsed amount, not the text; its rule requires at least 0.01.
        /// </summary>
        public ValidationObject<decimal> DollarTextValidation { get; set; }
        private string _dollarText;
        private decimal _dollarAmount;
        /// <summary>
        /// Keeps the entered text and the parsed decimal side by side; Validate and the save use
        /// _dollarAmount, not the text.
        /// </summary>
        public string DollarText
        {
            get
            {
                // Whenever the amount is zero, the getter replaces the stored text with the
                // currency symbol, so a zero entry reads back as the bare symbol.
                if (string.IsNullOrWhiteSpace(_dollarText) || _dollarAmount == 0)
                {
                    _dollarText = Strings.CurrencySymbol.ToString();
                }

                return _dollarText;
            }

            set
            {
                // Example under the en-US culture: "$12.50" parses to 12.50 and is validated,
                // provided IsCurrencyText accepts it. Blank input zeroes the amount, so the getter
                // shows the symbol. Text that IsCurrencyText rejects leaves both fields unchanged,
                // and the notification below makes the view read back the previous text. If
                // IsCurrencyText accepts text that TryParse cannot parse, TryParse sets the amount
                // to 0.
                if (value != _dollarText)
                {
                    //Handle these special cases first
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        _dollarAmount = 0;
                    }
                    else if (value == Strings.CurrencySymbol.ToString())
                    {
                        _dollarText = value;
                        _dollarAmount = 0;
                    }
                    else if (value.IsCurrencyText() && Decimal.TryParse(value, NumberStyles.Currency, CultureInfo.CurrentCulture, out _dollarAmount))
                    {
                        _dollarText = value;

                        DollarTextValidation?.Validate(_dollarAmount);
                    }


                    RaisePropertyChanged("DollarText");
                }
            }
        }

        private async void SpawnAlert()
        {
            await UserDialogs.AlertAsync(Strings.Theamountisnotlegible, Strings.BadParse, Strings.OK);
        }

        private ICommand _pressedDateCmd;

        public ICommand PressedDateCmd =>
            _pressedDateCmd ?? (_pressedDateCmd = new Command(HandlePressedDateCmd, HandlePressedDateCmdCanExecute));

        private bool HandlePressedDateCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }
        /// <summary>
        /// The command parameter is expected to be the DatePicker itself, which gets focus; any
        /// other parameter, or null, is ignored.
        /// </summary>
        private void HandlePressedDateCmd(object obj)
        {
            var datePicker = obj as DatePicker;
            datePicker?.Focus();
        }

        private ICommand _listSelectionCommand;

        public ICommand ListSelectionCommand =>
            _listSelectionCommand ??
            (_listSelectionCommand = new Command(HandleListSelectionCmd, HandleListSelectionCmdCanExecute));

        private bool HandleListSelectionCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Blank-named entries, such as the "no providers" placeholder, are ignored so they cannot
        /// be selected.
        /// </summary>
        private void HandleListSelectionCmd(object obj)
        {
            var vet = obj as Vet;
            if (vet != null && !string.IsNullOrWhiteSpace(vet.Name))
            {
                SelectedVet = obj as Vet;
            }
        }

        /// <summary>
        /// Resets the backing fields directly, so no change notifications are raised and none of
        /// the setter logic or validation runs.
        /// </summary>
        public override void Cleanup()
        {
            _toDate = new DateTime();
            _fromDate = new DateTime();
            _searchText = null;
            _vetList = null;
            _selectedVet = null;
            _dollarText = null;

            base.Cleanup();
        }

        /// <summary>
        /// Replaces all three validation objects with new ones, discarding any earlier error state,
        /// and builds the zip regex. It must run after EarliestClaimDate is set, since the date
        /// rule copies that value.
        /// </summary>
        private void CreateValidations()
        {
            SelectedVetValidation = new ValidationObject<Vet>();
            InvoiceDateValidation = new ValidationObject<DateTime>();
            DollarTextValidation = new ValidationObject<decimal>();

            SelectedVetValidation.Rules.Add(new IsVetValid { ValidationMessage = "Please select your service provider." });
            InvoiceDateValidation.Rules.Add(new IsDateNull { ValidationMessage = "Please select your invoice date." });
            InvoiceDateValidation.Rules.Add(new IsDateBeforeRule { ValidationMessage = "The claim submission period is your policy year plus 60 days after renewal. We cannot accept this claim as that period has passed.", EarliestDate = EarliestClaimDate });




            // Example: an amount of 0.00, the value left when the text is blank or only the
            // currency symbol, fails the 0.01 minimum.
            DollarTextValidation.Rules.Add(new DecimalLessThanGreaterThanRule { ValidationMessage = "Please enter your invoice amount.", Maximum = decimal.MaxValue, Minimum = (decimal)0.01 });

            _zipCodeRegex = new Regex(@"^\d{5}$");
        }

        /// <summary>
        /// Every check runs even after an earlier one has failed, because the new result sits on
        /// the left of &amp;&amp;, so each field shows its own error at once.
        /// </summary>
        private bool Validate()
        {
            bool validated = true;


            validated = SelectedVetValidation.Validate(SelectedVet);
            validated = DollarTextValidation.Validate(_dollarAmount) && validated;

            // Date validation runs before the same-dates check so it applies even when earlier
            // checks failed. It resets the date error state, so the check below comes after it.
            validated = InvoiceDateValidation.Validate(FromDate) && validated;

            //validate the date page
            if (validated && !SingleTF)
            {
                // The same-dates check only runs when vet, amount and date are already valid.
                if (ToDate == FromDate)
                {
                    InvoiceDateValidation.IsValid = false;
                    InvoiceDateValidation.ErrorMessage = Strings.SameMultiDayInvoiceDates;
                    validated = false;
                };
            }

            return validated;
        }

        /// <summary>
        /// Loads a saved session into the form. Dates, mode, zip and amount are set first; then
        /// providers for the zip are fetched and the saved provider is restored; finally the
        /// earliest claim date is read and the validations are created. On the first call the
        /// validation objects are still null, so the setters skip their checks. On a refresh the
        /// old objects still exist and run until CreateValidations replaces them.
        /// </summary>
        public async Task InitializeViewModel(SubmitAClaimSessionData session)
        {
            var invoiceDetails = session.InvoiceDetails;

            // A blank-named Vet clears the selection silently through the SelectedVet setter.
            SelectedVet = new Vet();

            if (invoiceDetails != null)
            {
                FromDate = invoiceDetails.InvoiceDate ?? DateTime.Now;
                // A null or default end date means single-day. Example: an InvoiceEndDate of
                // DateTime.MinValue gives SingleTF true and a cleared ToDate, while an end date
                // two days after the start gives multi-day mode with that end date.
                if (invoiceDetails.InvoiceEndDate == null || invoiceDetails.InvoiceEndDate == default(DateTime))
                {
                    ToDate = default(DateTime);
                    SingleTF = true;
                }
                else
                {
                    // SingleTF is set before ToDate here, so the ToDate setter runs its multi-day
                    // same-dates check.
                    SingleTF = false;
                    ToDate = invoiceDetails.InvoiceEndDate.Value;

                }

                ZipString = invoiceDetails.HospitalZipCode;

                // Formats with the current culture's currency format, matching the currency
                // parsing in the DollarText setter. A zero amount is skipped, leaving the getter
                // to show the bare symbol.
                if (invoiceDetails.TotalInvoiceAmount != 0)
                    DollarText = invoiceDetails.TotalInvoiceAmount.ToString("C");

                await CreateVetLists(ZipString);

                if (!string.IsNullOrWhiteSpace(invoiceDetails.HospitalName))
                    {
                    if (VetList == null)
                        VetList = new List<Vet>();

                    // A saved provider with a real id is added only when the freshly fetched list
                    // lacks it, so it can still be shown. A provider saved without an id, as in
                    // the free-text case, is always added with the default id.
                    if (invoiceDetails.HospitalId != null && invoiceDetails.HospitalId.Value != default(Guid))
                    {

                        if (!VetList.Any(a => a.VetinaryId.Equals(invoiceDetails.HospitalId.Value.ToString())))
                        {
                            //Add the old one to the list
                            VetList.Add(new Vet
                            {
                                Name = invoiceDetails.HospitalName,
                                VetinaryId = invoiceDetails.HospitalId.ToString(),
                                Category = VetCategory.Free
                            });
                        }
                        // else dont add because the list already contains it.


                    }
                    else
                    {
                        VetList.Add(new Vet
                        {
                            Name = invoiceDetails.HospitalName,
                            VetinaryId = default(Guid).ToString(),
                            Category = VetCategory.Free
                        });

                    }

                    // A new instance built from the saved name and id, not the list element; its
                    // non-blank name fills the search text and hides the list.
                    SelectedVet = new Vet
                    {
                        Name = invoiceDetails.HospitalName,
                        VetinaryId = (invoiceDetails.HospitalId ?? default(Guid)).ToString()

                    };



                }

            }
            else
            {
                //Null sesion invoice details
                FromDate = DateTime.Now;
                ToDate = default(DateTime);
            }

            // Must be read before CreateValidations, which copies it into the date rule.
            EarliestClaimDate = SubmitAClaimManager.GetEarliestClaimDate();

            CreateValidations();

        }

        /// <summary>
        /// Reloads the session from the manager and reruns the full initialization, which fetches
        /// the provider list again and rebuilds the validations.
        /// </summary>
        protected override async Task RefreshViewModel()
        {
            var session = await SubmitAClaimManager.GetSession();
            await InitializeViewModel(session);
        }

        /// <summary>
        /// Fetches providers for the zip, and a null result becomes an empty list. FilteredVetList
        /// keeps only the Preferred and Plus categories, and VetList is set to that same instance,
        /// so the initial view shows the filtered subset.
        /// </summary>
        private async Task CreateVetLists(string zipCode)
        {
            var vetList = await SubmitAClaimManager.GetVetList(zipCode);
            OriginalVetList = vetList ?? new List<Vet>();
            FilteredVetList = OriginalVetList.Where(a => a.Category == VetCategory.Preferred || a.Category == VetCategory.Plus).ToList();

            VetList = FilteredVetList;
        }
    }
}
