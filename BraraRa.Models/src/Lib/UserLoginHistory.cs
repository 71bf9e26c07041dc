using System;

namespace BraraRa.Models.Lib
{
    /// <summary>
    /// One stored login entry with its id and time.
    /// </summary>
    public class UserLoginHistory
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string UserIpAddress { get; set; }
        public string UserAgent { get; set; }
        /// <summary>
        /// Marks logins made by Zalrivio rather than by the customer.
        /// </summary>
        public bool FromZalrivio { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
        /// <summary>
        /// Holds the name of whoever acted for the user, if anyone did.
        /// </summary>
        public string OverrideUserName { get; set; }
    }
}
