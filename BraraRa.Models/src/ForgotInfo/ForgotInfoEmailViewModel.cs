/*
 * Supplies the fields for a forgotten-credentials email and implements IEmailViewModel, so it can
 * be assigned to SendCustomEmailModel.EmailTypeModel.
 */
using BraraRa.Models.Interfaces;
using System;

namespace BraraRa.Models.ForgotInfo
{
    [Serializable()]
    public class ForgotInfoEmailViewModel : IEmailViewModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UrlLink { get; set; }
        public string NewPassword { get; set; }
        public string ContactNumber { get; set; }
        /// <summary>
        /// Derived from ContactNumber by removing parentheses, spaces and hyphens, so "(555)
        /// 123-4567" becomes "5551234567"; other characters are kept, and null stays null. The
        /// empty setter discards any value, so a serializer can write the property without error,
        /// but only the getter has an effect.
        /// </summary>
        public string CleanedContactNumber
        {
            get
            {
                if (ContactNumber == null)
                    return null;

                return ContactNumber.Replace("(", "")
                .Replace(")", "")
                .Replace(" ", "")
                .Replace("-", "");
            }

            set
            {

            }
        }

        public string UserName { get; set; }
    }
}
