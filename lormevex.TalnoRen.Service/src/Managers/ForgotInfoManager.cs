/*
 * Supports recovery of forgotten usernames and passwords. It looks up usernames by email, asks the
 * account service to reset a password, and sends the matching emails through the email connector.
 * Every email here comes from the same sender queue, whose id is parsed from
 * Config.AccountSenderQueueId. The emails differ only in template, subject and the view model
 * passed in. The lookup and reset methods return an empty string when they have nothing to return.
 */
using BraraRa.Models.ForgotInfo;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Service.Connectors;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lormevex.TalnoRen.Service.Managers
{
    public class ForgotInfoManager : BaseManager
    {
        IAccountConnector _accountConnector;
        IForgotInfoConnector _forgotInfoConnector;
        IEmailConnector _emailConnector;
        ILogger _logger;

        public ForgotInfoManager(Connectors.Interfaces.IAccountConnector accountConnector, Connectors.Interfaces.IForgotInfoConnector forgotInfoConnector, Connectors.Interfaces.IEmailConnector emailConnector, ILogger logger)
        {
            _accountConnector = accountConnector;
            _forgotInfoConnector = forgotInfoConnector;
            _emailConnector = emailConnector;
            _logger = logger;
        }

        public override void ResetManager()
        {

        }

        public string GetUserName(string emailText)
        {
            string result = string.Empty;

            IList<string> userEmails = _forgotInfoConnector.GetUsernamesFromEmail(emailText);

            // When several usernames share the email, only the first in the connector's order is
            // returned. An empty list gives an empty string.
            if (userEmails.Count > 0)
            {
                result = userEmails.First();
            }

            return result;
        }

        public string ResetPassword(string userName)
        {
            var successResult = string.Empty;

            try
            {
                // Whatever string the account connector returns is passed back. On an exception
                // the error is logged and the empty string is returned.
                successResult = _accountConnector.ResetPassword(userName);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "ForgotInfoManager", "ResetPassword");
            }

            return successResult;
        }

        public void SendEmailNotFoundEmail(string email, bool isPasswordReset)
        {
            var model = new EmailNotRegisteredViewModel
            {
                ContactNumber = Config.ContactNumber,
                UrlLink = "https://my.furcare.example/#/register" // This should always be register as we don't know whether user is in TalnoRen or User Admin
            };

            // Both branches use the EmailNotFound template and the same model. Only the subject
            // tells a password reset apart from a username recovery.
            if (isPasswordReset)
            {
                // new Guid throws a FormatException if the configured queue id is not in a GUID
                // format, and then no email is sent.
                _emailConnector.SendCustomEmail(new SendCustomEmailModel
                {
                    EmailAddress = email,
                    Subject = "TalnoRen Password Reset",
                    TemplateName = "EmailNotFound",
                    EmailTypeModel = model,
                    SenderId = new Guid(Config.AccountSenderQueueId),
                    SenderLogicalName = "queue"
                });
            }
            else // is username recovery
            {
                _emailConnector.SendCustomEmail(new SendCustomEmailModel
                {
                    EmailAddress = email,
                    Subject = "TalnoRen Username Recovery",
                    TemplateName = "EmailNotFound",
                    EmailTypeModel = model,
                    SenderId = new Guid(Config.AccountSenderQueueId),
                    SenderLogicalName = "queue"
                });
            }
        }

        public void SendForgotPasswordEmail(string email, AccountDetails accountApiResponse, string newPassword)
        {
            // The new password comes from the caller and goes into the email model as given; this
            // method neither creates nor checks it.
            var model = new ForgotInfoEmailViewModel
            {
                FirstName = accountApiResponse.FirstName,
                LastName = accountApiResponse.LastName,
                NewPassword = newPassword,
                ContactNumber = Config.ContactNumber,
                UrlLink = "https://my.furcare.example/#/Login"
            };

            _emailConnector.SendCustomEmail(new SendCustomEmailModel
            {
                EmailAddress = email,
                Subject = "TalnoRen password reset",
                EmailTypeModel = model,
                TemplateName = "ResetPasswordEmail",
                SenderId = new Guid(Config.AccountSenderQueueId),
                SenderLogicalName = "queue"
            });
        }

        public void SendForgotUserNameEmail(string email, AccountDetails accountApiResponse)
        {
            // Unlike the reset email, this model carries the username from the account details and
            // no password.
            var model = new ForgotInfoEmailViewModel
            {
                FirstName = accountApiResponse.FirstName,
                LastName = accountApiResponse.LastName,
                ContactNumber = Config.ContactNumber,
                UrlLink = "https://my.furcare.example/#/Login",
                UserName = accountApiResponse.Username
            };

            _emailConnector.SendCustomEmail(new SendCustomEmailModel
            {
                EmailAddress = email,
                Subject = "TalnoRen Username Recovery",
                EmailTypeModel = model,
                TemplateName = "ForgotUsername",
                SenderId = new Guid(Config.AccountSenderQueueId),
                SenderLogicalName = "queue"
            });
        }
    }
}
