/*
 * Holds a bank account's number, routing number and card display data as strings, each passed
 * through a private backing field with no validation or formatting.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class BankAccountItem
    {
        #region Properties

        public string AccountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }

        public string CardName
        {
            get { return _CardName; }
            set { _CardName = value; }
        }

        public string RoutingNumber
        {
            get { return _routingNumber; }
            set { _routingNumber = value; }
        }

        private string _accountNumber;
        private string _CardName;
        private string _routingNumber;

        public string CardImage { get { return _cardImage; } set { _cardImage = value; } }
        /// <summary>
        /// Starts every instance with this image name, so CardImage is non-null unless a caller
        /// sets it otherwise.
        /// </summary>
        private string _cardImage = "icon_payment_visa";

        #endregion
    }
}
