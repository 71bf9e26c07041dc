/*
 * Collects shared string keys, cache durations and timing values as static members so callers
 * refer to one definition. Keys are matched by their string text, which differs from the field
 * name in several cases, such as GetDocumentListResponse holding "GetDocumentList".
 */
using lormevex.TalnoRen.Domain.Resources;
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public static class Constants
    {
        //Cached data keys
        public static readonly string GetAllClaimsCache = "AllClaimsList";
        public static readonly string GetAllClaimsPetsCache = "AllClaimsPetsList";
        public static readonly string GetClaimSummary = "ClaimSummaryList";
        public static readonly string GetPetPicturesCache = "PetPicturesList";
        public static readonly string GetAccountDetailsCache = "AccountDetailsList";
        public static readonly string GetProfileDetailsCache = "ProfileDetailsList";
        public static readonly string GetAddressDetailsCache = "AddressDetailsList";
        public static readonly string GetStatesCache = "StatesList";
        public static readonly string GetMyPetsDetails = "GetMyPetsDetails";
        public static readonly string GetBillingResponse = "GetBillingResponse";
        public static readonly string GetHomeResponse = "GetHomeResponse";
        public static readonly string GetPetDetails = "GetPetDetailsResponse";
        public static readonly string GetDocumentListResponse = "GetDocumentList";
        public static readonly string GetFileBytesResponse = "GetFileBytes";
        public static readonly string GetPolicyIdAndNumbers = "GetPolicyIdAndNumbers";
        public static readonly string GetPolicyInfo = "GetPolicyInfo";
        public static readonly string GetAddressInfo = "GetAddressInfo";

        /// <summary>
        /// Every key string in this class is distinct; a new key must stay unique, or two constants
        /// would be indistinguishable wherever they are used as keys.
        /// </summary>
        public static readonly string SacSessionId = "SacSessionId";

        public static readonly string SacVetList = "SacVetList";

        public static readonly string SacSessionData = "SacSessionData";

        public static readonly string MyAccountDataValid = "MyAccountDataValid";
        public static readonly string HomeDataValid = "HomeDataValid";
        public static readonly string PaymentsDataValid = "PaymentsDataValid";
        public static readonly string SubmitUploadDataValid = "SubmitUploadDataValid";
        public static readonly string SessionCache = "SessionCache";

        public static readonly string SacPolicyDetails = "SacPolicyDetails";

        public static readonly string GetHideWellness = "GetHideWellness";

        /// <summary>
        /// In seconds: 300 is five minutes, 600 is ten and 1800 is thirty.
        /// </summary>
        public static readonly int ShortCacheSeconds = 300;
        public static readonly int MediumCacheSeconds = 600;
        public static readonly int LongCacheSeconds = 1800;
        public static readonly int CacheSleepAmount = 1000;

        /// <summary>
        /// Kept in minutes as an int, unlike the TimeSpan below; five minutes here equals the 300
        /// of ShortCacheSeconds.
        /// </summary>
        public static readonly int SessionDurationMinutes = 5;

        /// <summary>
        /// A TimeSpan of two seconds, usable directly where a duration is expected.
        /// </summary>
        public static readonly TimeSpan ShortToastSeconds = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Holds one name=value pair per platform, separated by semicolons.
        /// </summary>
        public static readonly string AnalyticsStartIds = "android={ANDROID_APP_SECRET};ios={IOS_APP_SECRET}";

        /// <summary>
        /// The values of the portal's reimbursement method (BillingResponse, ReimbursementModel).
        /// </summary>
        public static class ReimbursementMethodOptions
        {
            /// <summary>
            /// Declared const, unlike the static readonly fields above, so the values are compiled
            /// into each using assembly, changing them needs those assemblies rebuilt, and they can
            /// appear in switch case labels.
            /// </summary>
            public const int Mail = 1;
            public const int DirectDeposit = 3;
        }
    }
}
