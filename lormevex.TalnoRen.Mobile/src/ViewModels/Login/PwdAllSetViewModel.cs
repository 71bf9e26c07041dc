/*
 * Backs the confirmation screen shown after a password or username recovery request. It builds a
 * description from the entered email and a support phone number resource and offers a command that
 * dials a number. IsPasswordRecovery picks which message is used, so it must be set before Email,
 * because Description is rebuilt only when Email is assigned.
 */
using lormevex.TalnoRen.Domain;

using System.Windows.Input;

using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    public class PwdAllSetViewModel : BaseViewModel
    {
        bool _isPasswordRecovery;
        string _description;
        string _email;

        public bool IsPasswordRecovery
        {
            get => _isPasswordRecovery;
            set
            {
                _isPasswordRecovery = value;

                RaisePropertyChanged(nameof(IsPasswordRecovery));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }


        public string Email
        {
            get => _email;
            set
            {
                _email = value;

                RaisePropertyChanged(nameof(Email));

                // The flag is read at the moment Email is assigned; changing IsPasswordRecovery
                // afterwards does not rewrite Description.
                if (IsPasswordRecovery)
                {
                    Description = string.Format(Strings.ForgotPasswordSuccessMsg, value, Strings.ZalrivioPhoneNumber);
                }
                else
                {
                    Description = string.Format(Strings.ForgotUsernameSuccessMsg, value, Strings.ZalrivioPhoneNumber);
                }
            }
        }

        private ICommand _callCommand;

        public ICommand CallCommand
        {
            get
            {
                if (_callCommand is null)
                {
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                }

                return _callCommand;
            }
        }

        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                // A non-string parameter becomes null and dials "tel:" with no number; exceptions
                // from opening the URI are discarded.
                string phoneNumber = obj as string;
                Device.OpenUri(new System.Uri("tel:" + phoneNumber));
            }
            catch (System.Exception)
            {
            }
        }

        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }

        /// <summary>
        /// Never changed in this class, so the call command is always enabled.
        /// </summary>
        private bool _makeCallCommandCanExecute = true;
    }

}
