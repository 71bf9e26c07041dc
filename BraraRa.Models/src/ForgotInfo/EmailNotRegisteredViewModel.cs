using BraraRa.Models.Interfaces;
using System;

namespace BraraRa.Models.ForgotInfo
{
    /// <summary>
    /// Fills the email template sent when no account is registered under the given address.
    /// </summary>
    [Serializable()]
    public class EmailNotRegisteredViewModel : IEmailViewModel
    {
        public string UrlLink { get; set; }
        public string ContactNumber { get; set; }
    }
}
