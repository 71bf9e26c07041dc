namespace BraraRa.Models.ChangeCoverage
{
    /// <summary>
    /// These enums are stored by their numbers, so new values go at the end to keep the order of
    /// the old ones.
    /// </summary>
    namespace Enums
    {
        public enum PolicyState
        {
            NoPolicyFound, //There is no policy with the id passed in
            RenewalCreated,
            MultipleRenewalEndorsements, //There is more than one pending renewal endorsement
            TooCloseToRenewal,
            PendingEndorsementPresent, //The current policy has a Pending Endorsement, not permitted to endorse
            CurrentPolicyIdDoesNotMatch, //The policy id passed in does not match the Current Policy Id of the Policy Id passed in
            InFailedBilling, //The current policy version is in failed billing
            PolicyCanceled, //The policy has canceled
            /// <summary>
            /// Listed with the states that keep a policy from being endorsed.
            /// </summary>
            PayrollDeductPolicy,
            Unknown
        }

        public enum SessionState
        {
            NotFound, //The change coverage session id cannot be found for the sessionId passed in
            Valid, //Session is valid and can be used to modify coverage
            Errored, //An error happened on the saving of a change coverage session
            Converted, //Session has already been converted, no changes are allowed after the session has been converted
            /// <summary>
            /// The time limit is set by whatever checks the session, not by this enum.
            /// </summary>
            Expired, //Too much time has passed;
            HasAccidentOnlyPet,
            HasCriticalCareCoverage,
            Unverified,
            Initiated
        }

        public enum InsuranceType
        {
            /// <summary>
            /// Numbers start at 1, so the default 0 of an int is not a valid insurance type.
            /// </summary>
            FullCoverage = 1,
            AccidentOnly = 2,
            None = 3,
            StandaloneWellness = 4,
            CriticalCare = 5
        }

        public enum PolicyConversionSource
        {
            MobileApp,
            Web,
            MEMBER_PORTAL
        }

        /// <summary>
        /// Credit is 0, so an unset PaymentMethod reads as Credit.
        /// </summary>
        public enum PaymentMethod
        {
            Credit,
            Ach
        }
    }
}
