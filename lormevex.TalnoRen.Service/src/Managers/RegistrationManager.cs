/*
 * Wraps the registration connectors: checking whether a user exists, validating input, creating an
 * account, applying usernames and sending the activation email. Each method builds one request
 * model from its arguments and returns the connector's response unchanged. Only
 * SendActivationEmail adds logic: it finds an email address through the portal when none is given,
 * then composes the email model.
 */
using System;
using System.Linq;
using System.Text;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Resources;
using BraraRa.Models.ForgotInfo;

namespace lormevex.TalnoRen.Service.Managers
{
    public class RegistrationManager : BaseManager
    {

        IRegistrationValidationConnector _registrationValidationConnector;
        IRegisterConnector _registerConnector;
        IPortalBaseConnector _portalConnector;
        IEmailConnector _emailConnector;

        public RegistrationManager(IRegistrationValidationConnector registrationValidationConnector, IRegisterConnector registerConnector,
            IPortalBaseConnector portalConnector, IEmailConnector emailConnector)
        {
            _registerConnector = registerConnector;
            _registrationValidationConnector = registrationValidationConnector;
            _portalConnector = portalConnector;
            _emailConnector = emailConnector;
        }

        /// <summary>
        /// The month value is passed on unchanged as MonthOffset; no check is made here.
        /// </summary>
        public UserExistenceResponse CheckUserExits(string email, int month, string username)
        {
            return _registerConnector.GetUserExistenceStatus(new CheckUserExistenceModel()
            {
                Email = email,
                MonthOffset = month,
                Username = username,
            });
        }

        public ValidationResponse Validate(string FirstName, string LastName, string email, string username, string password, string passwordConfirm)
        {
            return _registrationValidationConnector.Validate(new RegisterModel()
            {
                FirstName = FirstName,
                LastName = LastName,
                Email = email,
                UserName = username,
                Password = password,
                ConfirmPassword = passwordConfirm,
            });
        }

        /// <summary>
        /// No email is sent here. SendActivationEmail takes the AccountDetails this returns,
        /// together with an address.
        /// </summary>
        public AccountDetails RegisterUser(string FirstName, string LastName, string username, string password)
        {
            return _registerConnector.CreateAccount(new CreateAccountModel()
            {
                FirstName = FirstName,
                LastName = LastName,
                Username = username,
                Password = password,
            });
        }

        public ApiResponse ApplyUserNames(string Email, string Username)
        {
            return _registerConnector.ApplyUsernames(new ApplyUsernameModel
            {
                Email = Email,
                Username = Username,
            });
        }

        public void SendActivationEmail(AccountDetails account, string email)
        {
            //Setup Email
            var emailaddress = email;
            // With no email given, the address comes from the user's first policy. The first entry
            // of the username lookup supplies a policy id, and the Key of the pair returned for
            // that id becomes the address. An empty policy lookup makes First throw
            // InvalidOperationException.
            if (emailaddress == null)
            {
                var policyId = _portalConnector.GetPolicyIdByUsername(account.Username).First().Key;
                var zipcode = _portalConnector.GetEmailAndZipCodeFromPolicyId(policyId);
                emailaddress = zipcode.Key;
            }
            var contactNumber = Config.ContactNumber;
            // The activation code goes into the link as the base64 text of its UTF-8 bytes, not as
            // the raw code.
            ForgotInfoEmailViewModel model = new ForgotInfoEmailViewModel
            {
                FirstName = account.FirstName,
                UrlLink = @"https://portal.example/activation/" + Convert.ToBase64String(Encoding.UTF8.GetBytes(account.ActivationCode)),
                ContactNumber = contactNumber,
            };

            // The sender id is parsed from config with the Guid constructor. A value that is not a
            // valid Guid throws FormatException before anything is sent.
            _emailConnector.SendCustomEmail(new SendCustomEmailModel()
            {
                TemplateName = "ActivateEmail",
                EmailTypeModel = model,
                EmailAddress = emailaddress,
                Subject = "Thanks for Registering " + account.FirstName,
                SenderLogicalName = "queue",
                SenderId = new Guid(Config.AccountSenderQueueId)
            });
        }

        public override void ResetManager()
        {
        }
    }
}
