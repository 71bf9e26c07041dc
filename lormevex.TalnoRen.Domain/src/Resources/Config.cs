/*
 * Holds fixed configuration values as static readonly fields; the public constructor creates an
 * instance with no state of its own.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public class Config
    {
        #region Constructors
        public Config()
        {
        }
        #endregion Constructors

        #region Properties

        public static readonly string AccountSenderQueueId = "EE62B274-1C74-DB11-9B94-001372F7F86F";

        public static readonly string ContactNumber = "(800) 555-0100";

        /// <summary>
        /// Read from the environment once, when the type is first initialized; if the variable is
        /// unset the built-in default applies, and later changes are not seen.
        /// </summary>
        public static readonly string ApiUrl = System.Environment.GetEnvironmentVariable("TALNOREN_API_URL") ?? "https://api.customer-portal.example/mobileapi/api";

        public static readonly string AlertServerUrl = System.Environment.GetEnvironmentVariable("TALNOREN_ALERT_URL") ?? "https://alertcenter.example/api";
        #endregion
    }
}
