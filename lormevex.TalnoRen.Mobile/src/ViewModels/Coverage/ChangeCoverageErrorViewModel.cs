/*
 * An error screen model for the coverage-change flow that holds a title, a message and whether a
 * contact option is offered. The caller fills these through InitializeVieWModel before the view
 * binds to them. Back-to-home disables commands, shows a busy state, returns to the root page and
 * then restores both. Contact-us pushes ContactUsPage without touching the busy state.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class ChangeCoverageErrorViewModel : BaseViewModel
    {
        private string _errorMessage;
        private string _errorTitle;
        private bool _allowContactUs;
        private ICommand _backToHomeCmd;
        private ICommand _contactusCmd;

        /// <summary>
        /// Assigns through the properties rather than the fields, so each value passes through Set
        /// with its property name. AllowContactUs decides whether the contact option is offered on
        /// this screen.
        /// </summary>
        public void InitializeVieWModel(string title, string message, bool allowContactUs)
        {
            ErrorTitle = title;
            ErrorMessage = message;
            AllowContactUs = allowContactUs;
        }

        public string ErrorMessage
        {
            get => _errorMessage;

            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        public string ErrorTitle
        {
            get => _errorTitle;

            set => Set(nameof(ErrorTitle), ref _errorTitle, value);
        }

        public bool AllowContactUs
        {
            get => _allowContactUs;

            set => Set(nameof(AllowContactUs), ref _allowContactUs, value);
        }

        /// <summary>
        /// The command is created on first access and cached for later bindings.
        /// </summary>
        public ICommand BackToHomeCmd => _backToHomeCmd ?? (_backToHomeCmd = new Command(HandleBackToHomeCmd, BackToHomeCmdCanExecute));

        /// <summary>
        /// Always true, so this button stays enabled even while CanExecuteCommands is false.
        /// </summary>
        private bool BackToHomeCmdCanExecute(object arg)
        {
            return true;
        }

        private async void HandleBackToHomeCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            // Busy and command availability are restored only after the root navigation completes.
            await NavService.GotoRootAsync();

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Like back-to-home, its can-execute is always true and ignores CanExecuteCommands.
        /// </summary>
        public ICommand ContactusCmd => _contactusCmd ?? (_contactusCmd = new Command(HandleContactusCmd, ContactusCmdCanExecute));

        private bool ContactusCmdCanExecute(object arg)
        {
            return true;
        }

        private async void HandleContactusCmd(object obj)
        {
            // Unlike back-to-home, this handler leaves the busy state and command availability
            // unchanged.
            await NavService.NavigateAsync<ContactUsPage>(true);
        }
    }
}
