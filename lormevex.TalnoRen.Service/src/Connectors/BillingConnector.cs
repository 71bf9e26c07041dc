/*
 * Covers the portal's Billing controller: it saves card, EFT and reimbursement details and fetches
 * billing page data, each by posting the model as JSON to Billing/<endpoint> and returning the
 * unwrapped Data from the typed base overload.
 */
using RestSharp;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class BillingConnector : ApiConnectionBase, IBillingConnector
    {
        #region Account Specific

        /// <summary>
        /// A true result is the server's Data; Success=false never comes back as false here, but
        /// throws after the user is alerted.
        /// </summary>
        public bool SaveCreditCardInformation(CreditCardModel model)
        {
            return Post<bool, CreditCardModel>("SaveCreditCardInformation", model);
        }

        public bool SaveEftInformation(EFTModel model)
        {
            return Post<bool, EFTModel>("SaveEftInformation", model);
        }

        public bool SaveReimbursementInformation(ReimbursementModel model)
        {
            return Post<bool, ReimbursementModel>("SaveReimbursementInformation", model);
        }

        public BillingResponse GetBillingPageInfo(BillingModel model)
        {
            return Post<BillingResponse, BillingModel>("GetBillingPageInfo", model);
        }

        #endregion

        protected override string ControllerName
        {
            get { return "Billing"; }
        }

        public BillingConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }
    }
}
