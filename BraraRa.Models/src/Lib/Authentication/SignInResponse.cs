/*
 * Lists sign-in outcomes; Unauthenticated comes first, so it is the default value, 0.
 */
namespace BraraRa.Models.Lib.Authentication
{
    public enum SignInResponse
    {
        Unauthenticated,
        Success,
        Failed,
        SuccessButPasswordExpired,
        Inactive,
        AccountDoesNotExists,
        ActivationSent,
        LockedOut,
        SuccessButForcePasswordReset,
        Errored
    };
}
