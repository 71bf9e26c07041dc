/*
 * Declares the recovery calls for forgotten details: usernames found from an email, an account
 * lookup and sending an activation email. The first two take a bare string rather than a typed
 * request.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IForgotInfoConnector
    {
        IList<string> GetUsernamesFromEmail(string requestData);
        AccountDetails GetAccount(string requestData);
        ApiResponse SendActivationEmail(ActivationEmailRequest request);

    }
}
