/*
 * Holds a payment card for display, masking the full number into a last-four string whenever
 * CardNumber is assigned; CardName and CardImage are plain stored values.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class CardItem
    {
        #region Properties

        public string CardNumber
        {
            get { return _cardNumber; }
            // Needs a non-null value of at least four characters: null throws
            // NullReferenceException and shorter text throws ArgumentOutOfRangeException, after
            // _cardNumber is already stored. Example: "1234567812345678" gives "•••• •••• ••••
            // 5678".
            set
            {
                _cardNumber = value;
                FormattedCardNumber = string.Format("•••• •••• •••• {0}", CardNumber.Substring(CardNumber.Length - 4, 4));
            }
        }

        /// <summary>
        /// Writable on its own, but the next CardNumber assignment overwrites it with the masked
        /// form.
        /// </summary>
        public string FormattedCardNumber
        {
            get { return _formattedCardNumber; }
            set { _formattedCardNumber = value; }
        }

        public string CardName
        {
            get { return _CardName; }
            set { _CardName = value; }
        }

        private string _cardNumber;
        private string _formattedCardNumber;
        private string _CardName;

         public string CardImage { get { return _cardImage; } set { _cardImage = value; } }
        private string _cardImage = "icon_payment_visa";

        #endregion
    }
}
