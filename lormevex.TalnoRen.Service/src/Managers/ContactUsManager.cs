/*
 * Sends customer questions from the app to the contact services, either general questions or
 * questions tied to a claim. Both requests are filled from the secured storage's current policy id
 * and username, plus a user-agent string built from device information. General questions also
 * carry a fixed sender, subject and queue, and the connector's ApiResponse is returned. Claim
 * questions add the claim id and number and return nothing.
 */
using System;

using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using Plugin.DeviceInfo;

namespace lormevex.TalnoRen.Service.Managers
{
    public class ContactUsManager : BaseManager
    {
        private Security.ISecuredStorage _securedStorage;
        private readonly IContactUsConnector _contactUsConnector;
        private readonly ILogger _logger;
        private readonly ICacheRepository _cacheRepository;
        private readonly IContactClaimsConnector _contactClaimsConnector;

        public ContactUsManager(Security.ISecuredStorage securedStorage,
            IContactUsConnector contactUsConnector,
            ICacheRepository cacheRepository,
                                ILogger logger,
                                IContactClaimsConnector contactClaimsConnector)
        {
            _securedStorage = securedStorage;
            _contactUsConnector = contactUsConnector;
            _cacheRepository = cacheRepository;
            _logger = logger;
            _contactClaimsConnector = contactClaimsConnector;
        }
        public override void ResetManager()
        {
        }

        public ApiResponse SendQuestion(String message)
        {
            // The sender, subject, queue and referrer are fixed values. Only the message, policy,
            // user and user agent vary per call.
            var question = new SendQuestionModel();

            question.EmailUsFrom = "hello@furcare.example";
            question.Message = message;
            question.PolicyId = _securedStorage.GetCurrentPolicyId();
            question.Subject = "Furcare - Contact From TalnoRen Mobile App - Thank You";
            question.Username = _securedStorage.GetUsername();
            question.UserAgent = GetUserAgent();
            question.EmailUsQueue = "Zalrivio Customer Service";
            question.UrlReferrer = "MobileApp";
            return _contactUsConnector.SendQuestion(question);
        }

        public void SendClaimQuestion(string message,  string claimId, string claimNumber)
        {
            var claimQuestion = new ClaimsSendQuestionModel();

            claimQuestion.Message = message;
            claimQuestion.PolicyId = _securedStorage.GetCurrentPolicyId();
            claimQuestion.Username = _securedStorage.GetUsername();
            claimQuestion.UserAgent = GetUserAgent();
            claimQuestion.ClaimId = claimId;
            claimQuestion.ClaimNumber = claimNumber;
            claimQuestion.UrlReferrer = "MobileApp";
            // This method returns nothing, so a caller learns of a failure only if the connector
            // throws.
            _contactClaimsConnector.SendQuestion(claimQuestion);
        }

        /// <summary>
        /// Example result: "TalnoRenApp-2.1.45-Android-…-Model". The format has slots 0 to 5, so
        /// the seventh argument, VersionNumber, is never used.
        /// </summary>
        private string GetUserAgent()
        {
            String sUser = "TalnoRenApp-";

            try
            {
                // Fills the slots with app version and build, platform, OS version, manufacturer
                // and model, in that order.
                sUser += String.Format("{0}.{1}-{2}-{3}-{4}-{5}-{6}", CrossDeviceInfo.Current.AppVersion, CrossDeviceInfo.Current.AppBuild, CrossDeviceInfo.Current.Platform.ToString(), CrossDeviceInfo.Current.Version, CrossDeviceInfo.Current.Manufacturer, CrossDeviceInfo.Current.Model, CrossDeviceInfo.Current.VersionNumber);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "ContactUsManager", "SendQuestion");

                // If building the full string throws, the error is logged and the agent falls back
                // to version, build and platform only.
                sUser += CrossDeviceInfo.Current.AppVersion + "." + CrossDeviceInfo.Current.AppBuild + "-" + CrossDeviceInfo.Current.Platform.ToString();
            }

            return sUser;
        }
    }
}
