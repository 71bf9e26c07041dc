/*
 * Declares billing page retrieval and three saves for card, EFT and reimbursement details, each
 * save reporting its outcome only as a bool.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IBillingConnector
    {
       
            BillingResponse GetBillingPageInfo(BillingModel model);
            bool SaveCreditCardInformation(CreditCardModel model);
            bool SaveEftInformation(EFTModel model);
            bool SaveReimbursementInformation(ReimbursementModel model);
      
    }
}
