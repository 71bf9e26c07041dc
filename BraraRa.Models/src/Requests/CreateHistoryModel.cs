namespace BraraRa.Models.Requests
{
    /// <summary>
    /// One login-history entry, matching the fields stored in UserLoginHistory.
    /// </summary>
    public class CreateHistoryModel
    {
        public string Username { get; set; }
        public string UserIpAddress { get; set; }
        public string UserAgent { get; set; }
        /// <summary>
        /// Marks entries that come from Zalrivio rather than from the customer.
        /// </summary>
        public bool FromZalrivio { get; set; }
        /// <summary>
        /// Holds the name of whoever acted for the user, if anyone did.
        /// </summary>
        public string OverrideUserName { get; set; }
    }
}
