/*
 * Names where a lockout clear came from: the user, a login override or a password reset.
 */
namespace BraraRa.Models.Lib
{
    public enum ClearLockoutSource
    {
        User,
        LoginOverride,
        ResetPassword
    }
}
