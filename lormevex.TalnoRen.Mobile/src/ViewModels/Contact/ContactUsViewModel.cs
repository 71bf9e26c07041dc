using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Contact
{
    /// <summary>
    /// View model for the contact screen: calling customer care, composing an email, or sending a
    /// written question that must not be empty.
    /// </summary>
    public class ContactUsViewModel : BaseViewModel
    {
        private ILogger _logger;

        public ContactUsViewModel(ILogger logger)
        {
            _logger = logger;
            PhoneNumber = Strings.CustCareNumber;
            // Validation must exist before the view binds, because Message's setter and the send
            // handler both read EditorValidation.
            CreateValidation();
        }

        public ValidationObject<string> EditorValidation { get; set; }

        #region Validation

        private void CreateValidation()
        {
            // A single rule: whitespace-only or null messages fail, and the rule's message is what
            // the view shows.
            EditorValidation = new ValidationObject<string>();
            EditorValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter a message"
            });
        }

        private bool Validate()
        {
            // Validates the current Message property, not the command parameter, so the editor
            // must be bound to Message.
            return EditorValidation.Validate(Message);
        }

        #endregion

        #region ViewModel Properties

        /// <summary>
        /// _phoneNumber - property backing field.
        /// </summary>
        private string _phoneNumber;

        /// <summary>
        /// PhoneNumber - phone number that will be called.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged(nameof(PhoneNumber));
            }
        }

        /// <summary>
        /// _hasMessageSent -  property backing field.
        /// </summary>
        private bool _hasMessageSent = false;

        /// <summary>
        /// HasMessageSent - true if the message was sent.
        /// </summary>
        public bool HasMessageSent
        {
            get
            {
                return _hasMessageSent;
            }
            set
            {
                _hasMessageSent = value;
                RaisePropertyChanged(nameof(HasMessageSent));
            }
        }

        /// <summary>
        /// _messsage - property backing field.
        /// </summary>
        private string _message;

        /// <summary>
        /// Message - question that is going to be sent.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                RaisePropertyChanged(nameof(Message));
                ((Command)SendCommand).ChangeCanExecute();
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// __callCommand - backing field for CallCommand.
        /// </summary>
        private ICommand _callCommand;

        /// <summary>
        /// CallCommand - command for calling support.
        /// </summary>
        public ICommand CallCommand
        {
            get
            {
                
                if (_callCommand == null)
                {
                    // The number comes from the command parameter, not from PhoneNumber, so the
                    // view must pass it in.
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                }
                return _callCommand;
            }
        }

        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                string numberToCall = obj as string;
                // A null parameter gives "tel:" with no number; any exception from opening the
                // dialer is only logged.
                Device.OpenUri(new Uri("tel:" + numberToCall));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, GetType().Name, nameof(HandleMakeCallCommand));
            }
        }

        /// <summary>
        /// _makeCallCommandCanExecute - flag for whether we are able to call support.
        /// </summary>
        private bool _makeCallCommandCanExecute = true;

        /// <summary>
        /// MakeCallCommandCanExecute - for determining if the make call command can be executed.
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }

        /// <summary>
        /// _chatCommand - ballacking field for ChatCommand.
        /// </summary>
        private ICommand _chatCommand;

        /// <summary>
        /// ChatCommand - command for ChatButton
        /// </summary>
        public ICommand ChatCommand
        {
            get
            {
                if (_chatCommand == null)
                {
                    _chatCommand = new Command(HandleChatCommand);
                }
                return _chatCommand;
            }
        }

        private void HandleChatCommand()
        {
        }

        /// <summary>
        /// _sendCommand - backing field for SendCommand.
        /// </summary>
        private ICommand _sendCommand;

        /// <summary>
        /// SendCommand - command for sending a question. 
        /// </summary>
        public ICommand SendCommand
        {
            get
            {
                if (_sendCommand == null)
                {
                    _sendCommand = new Command(HandleButtonSendCommand, ButtonSendCommandCanExecute);
                }
                return _sendCommand;
            }
        }

        /// <summary>
        /// async void because Command needs a void handler; everything is caught here so no
        /// exception escapes to the UI thread.
        /// </summary>
        private async void HandleButtonSendCommand(object message)
        {

            try
            {
                // Invalid input returns before SetBusy, so the busy indicator is never left on.
                if (!Validate())
                {
                    return;
                }
                SetBusy(Strings.Sending);
                // The manager is resolved and called on a worker thread so the UI stays
                // responsive; awaiting it lets failures reach the catch below.
                await(Task.Run(() =>
                {
                    return CommonServiceLocator.ServiceLocator.Current.GetInstance<ContactUsManager>().SendQuestion(Message);
                }));
                // HasMessageSent is set only after SendQuestion finishes without throwing.
                HasMessageSent = true;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Busy is cleared on failure too, otherwise the screen would stay blocked.
                IsBusy = false;
                _logger.LogError(ex, GetType().Name, nameof(HandleButtonSendCommand));
            }
        }

        /// <summary>
        /// _buttonSendCommandCanExecute - flag to determine if the send button can be executed.
        /// </summary>
        private bool _buttonSendCommandCanExecute = true;

        /// <summary>
        /// ButtonSendCommandCanExecute - For determining if the message can be sent.
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool ButtonSendCommandCanExecute(object arg)
        {
            return _buttonSendCommandCanExecute;
        }

        /// <summary>
        /// Opens the device mail composer with the fields filled in; whether the mail is really
        /// sent is up to the user in that app.
        /// </summary>
        public async Task SendEmail(string subject, string body, List<string> recipients)
        {
            try
            {
                await Email.ComposeAsync(new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients
                });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, GetType().Name, nameof(SendEmail));
            }
        }

        /// <summary>
        /// _emailCommand - backing field for EmailCommand.
        /// </summary>
        private ICommand _emailCommand;

        /// <summary>
        /// EmailCommand - command to open the email app with hello@ as the recipient.
        /// </summary>
        public ICommand EmailCommand
        {
            get
            {
                if (_emailCommand == null)
                {
                    _emailCommand = new Command(HandleEmailCommand);
                }
                return _emailCommand;
            }
        }

        /// <summary>
        /// HandleEmailCommand - Handles the email command.
        /// </summary>
        /// <param name="obj"></param>
        private async void HandleEmailCommand(object obj)
        {
            try
            {
                string subject = "Help with my account";
                // The body is left blank for the customer to write.
                string body = "";
                List<string> recipients = new List<string>{ "hello@petcare.example"};

                await SendEmail(subject, body, recipients);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, GetType().Name, nameof(HandleEmailCommand));
            }
        }
        #endregion
    }
}
