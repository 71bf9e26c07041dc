/*
 * Handles forgotten-login lookups under the "ForgotInfo" controller name. Usernames and account
 * details are looked up from a plain string sent as the whole request body, and activation emails
 * are requested with an ActivationEmailRequest.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class ForgotInfoConnector : ApiConnectionBase, IForgotInfoConnector
    {
        protected override string ControllerName => "ForgotInfo";

        public ForgotInfoConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        public IList<string> GetUsernamesFromEmail(string requestData)
        {
            return this.Post<IList<string>, string>("GetUsernamesFromEmail", requestData);
        }
        public AccountDetails GetAccount(string requestData)
        {
          return this.Post<AccountDetails, string>("GetAccount", requestData);
        }
        /// <summary>
        /// Unlike the one-type-argument form used by other connectors, this names ApiResponse
        /// explicitly as the result type and goes through the two-type-argument Post.
        /// </summary>
        public ApiResponse SendActivationEmail(ActivationEmailRequest request)
        {
          return Post<ApiResponse, ActivationEmailRequest>("SendActivationEmail", request);
        }
  }
}
