/*
 * Keeps sign-in details, fingerprint preferences and the current policy selection in
 * Xamarin.Essentials SecureStorage, each under its own fixed key. Every getter and setter runs the
 * async storage call on a thread-pool task and blocks on its Result, so callers get plain
 * synchronous values. Storage exceptions are caught inside the task and become null, false or
 * Guid.Empty. Flags are stored as bool strings and parsed back, and the policy id is stored as a
 * Guid string. SaveAccount and RemoveAccountDetails read the use-fingerprint flag to decide
 * whether the password and the fingerprint username are written or kept.
 */
using lormevex.TalnoRen.Service.Interfaces;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using System.Threading.Tasks;
namespace lormevex.TalnoRen.Service.Security
{
    public class SecuredStorage : ISecuredStorage
    {
        public readonly ICrypto _crypto;
        /// <summary>
        /// Storage keys for each value. Renaming one leaves anything saved under the old name
        /// unreachable by these methods.
        /// </summary>
        const string UsernameKey = "username";
        const string UsernameFingerprintKey = "usernamefingerprint";
        const string PasswordKey = "password";
        const string KmKey = "keymaterial";
        const string UseFingerprintKey = "useFingerprint";
        const string PAuthCookieKey = "pauthCookie";
        const string CurrentPolicyIdKey = "currentPolicyId";
        const string CurrentPolicyNumberKey = "currentPolicyNumber";
        const string RememberMeUsernameKey = "rememberMeUsername";
        const string UserOfferedFingerprint = "UserOfferedFingerprint";
        const string PolicyCanceled = "PolicyCanceled";
        const string HideWellnessKey = "HideWellnessKey";

        public SecuredStorage(ICrypto crypto)
        {
            _crypto = crypto;
        }
        /// <summary>
        /// Task.Run moves the await onto the thread pool, so its continuation does not need the
        /// caller's synchronization context while Result blocks; blocking on a UI thread could
        /// otherwise deadlock. The try/catch inside the lambda means a storage failure yields null
        /// instead of an AggregateException from Result. A missing key also yields null.
        /// </summary>
        public string GetUsername()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(UsernameKey);
                }
                catch
                {
                    return null;
                }
            }).Result;
        }

        public string GetRememberedUsername()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(RememberMeUsernameKey);
                }
                catch
                {
                    return null;
                }
            }).Result;
        }


        /// <summary>
        /// Uses a different key from SetUsername. RemoveAccountDetails never clears it, so the
        /// remembered name outlives sign-out.
        /// </summary>
        public bool SetRememberedUsername(string val)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(RememberMeUsernameKey, val);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }
        /// <summary>
        /// Holds the username bound to fingerprint sign-in. SaveAccount compares against it, and
        /// RemoveAccountDetails keeps it while fingerprint use is on.
        /// </summary>
        public string GetUsernameFingerprint()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(UsernameFingerprintKey);
                }
                catch
                {
                    return null;
                }
            }).Result;
        }

        /// <summary>
        /// Returns false instead of throwing when the platform store rejects the write.
        /// </summary>
        public bool SetUsername(string username)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(UsernameKey, username);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }
        public bool SetUsernameFingerprint(string username)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(UsernameFingerprintKey, username);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// Null when nothing is stored. SaveAccount writes the password only under its fingerprint
        /// condition.
        /// </summary>
        public string GetPassword()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(PasswordKey);
                }
                catch
                {
                    return null;
                }
            }).Result;
        }

        public bool SetPassword(string password)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(PasswordKey, password);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// A missing key gives a null string, which bool.TryParse rejects, so an unset flag reads
        /// as false. A stored value that does not parse also reads as false.
        /// </summary>
        public bool GetUserOfferedFingerPrint()
        {
            return Task.Run(async () => {
                try
                {

                    var stored = await SecureStorage.GetAsync(UserOfferedFingerprint);
                    if (bool.TryParse(stored, out bool res))
                    {
                        return res;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", which the matching getter's bool.TryParse reads
        /// back.
        /// </summary>
        public bool SetUserOfferedFingerPrint(bool offered)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(UserOfferedFingerprint, offered.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// Defaults to false when unset. RemoveAccountDetails clears this key on sign-out.
        /// </summary>
        public bool GetPolicyCanceled()
        {
            return Task.Run(async () => {
                try
                {

                    var stored = await SecureStorage.GetAsync(PolicyCanceled);
                    if (bool.TryParse(stored, out bool res))
                    {
                        return res;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        public bool SetPolicyCanceled(bool b)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(PolicyCanceled, b.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// RemoveAccountDetails does not remove this value.
        /// </summary>
        public string GetPAuthCookie()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(PAuthCookieKey);
                }
                catch
                {
                    return null;
                }
            }).Result;
        }

        public bool SetPAuthCookie(string cookie)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(PAuthCookieKey, cookie);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// Gates two paths. It lets SaveAccount store the password, and it makes
        /// RemoveAccountDetails keep the password and fingerprint username. Unset or unreadable
        /// means false.
        /// </summary>
        public bool GetUseFingerprint()
        {
            return Task.Run(async () => {
                try
                {
                    var stored = await SecureStorage.GetAsync(UseFingerprintKey);
                    if (bool.TryParse(stored, out bool res))
                    {
                        return res;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        public bool SetUseFingerprint(bool usefp)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(UseFingerprintKey, usefp.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// Always tries to store the username, but stores the password only when fingerprint use is
        /// on and the username equals the stored fingerprint username. For example, with the flag
        /// true and both names "ann", SetPassword runs. With the flag false, or a fingerprint name
        /// of "bob", the password is not written and shouldSavePassword stays true.
        /// </summary>
        public bool SaveAccount(string username, string password)
        {
            bool shouldSavePassword = true;
            if (GetUseFingerprint() && username == GetUsernameFingerprint())
            {
                shouldSavePassword = SetPassword(password);
            }
            // SetUsername is the left operand, so it runs even when the password write has already
            // failed; the result is then false.
            return SetUsername(username) && shouldSavePassword;
        }

        /// <summary>
        /// Returns Guid.Empty when the key is missing, when the text is not a Guid, or when storage
        /// throws, so callers cannot tell these cases apart.
        /// </summary>
        public Guid GetCurrentPolicyId()
        {
            return Task.Run(async () => {
                try
                {
                    var storedId = await SecureStorage.GetAsync(CurrentPolicyIdKey);
                    if (Guid.TryParse(storedId, out Guid id))
                    {
                        return id;
                    }
                    return Guid.Empty;
                }
                catch
                {
                    return Guid.Empty;
                }
            }).Result;
        }

        public bool SetCurrentPolicyId(Guid guid)
        {
            return Task.Run(async () => {
                try
                {
                    // Guid.ToString() gives the default hyphenated form, which Guid.TryParse in
                    // the getter accepts.
                    await SecureStorage.SetAsync(CurrentPolicyIdKey, guid.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        public string GetCurrentPolicyNumber()
        {
            return Task.Run(async () => {
                try
                {
                    return await SecureStorage.GetAsync(CurrentPolicyNumberKey);

                }
                catch
                {
                    return null;
                }
            }).Result;
        }

        /// <summary>
        /// Private, so the policy number is set only through SaveCurrentPolicyPair, which keeps it
        /// paired with the id.
        /// </summary>
        private bool SetCurrentPolicyNumber(string policyNumber)
        {
            return Task.Run(async () => {
                try
                {
                    await SecureStorage.SetAsync(CurrentPolicyNumberKey, policyNumber);
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// A null value clears the current policy. Both keys are removed and true is returned, even
        /// for a non-empty Guid key. Otherwise the number and id are written as a pair.
        /// </summary>
        public bool SaveCurrentPolicyPair(KeyValuePair<Guid, string> pair)
        {
            var id = pair.Key;
            var number = pair.Value;
            if (number == null)
            {
                SecureStorage.Remove(CurrentPolicyIdKey);
                SecureStorage.Remove(CurrentPolicyNumberKey);
                return true;
            }
            // The number is written first. If that fails, the && skips the id write, and the old
            // id stays beside whatever number is stored.
            return SetCurrentPolicyNumber(number) && SetCurrentPolicyId(id);
        }

        /// <summary>
        /// Removes the policy pair, the username and the canceled flag. The remembered username,
        /// auth cookie, fingerprint flags and hide-wellness flag are left in place. Any exception
        /// from the removals returns false straight away, so some keys may already be gone.
        /// </summary>
        public bool RemoveAccountDetails()
        {
            // delete all account details that do not need to be remembered between signins
            var removedDetails = false;
            try
            {
                SecureStorage.Remove(CurrentPolicyIdKey);
                SecureStorage.Remove(CurrentPolicyNumberKey);
                SecureStorage.Remove(UsernameKey);
                SecureStorage.Remove(PolicyCanceled);
                // The flag is read after the removals above. While fingerprint sign-in is enabled,
                // the fingerprint username and password are kept for the next sign-in.
                if (!GetUseFingerprint())
                {
                    SecureStorage.Remove(UsernameFingerprintKey);
                    SecureStorage.Remove(PasswordKey);
                }
                removedDetails = true;
            }
            catch (Exception)
            {
                return false;
            }

            return removedDetails;
        }

        /// <summary>
        /// Stored as a bool string, like the other flags.
        /// </summary>
        public bool SetHideWellness(bool value)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await SecureStorage.SetAsync(HideWellnessKey, value.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }

        /// <summary>
        /// Reads false when unset or unparsable, so the wellness content is shown by default.
        /// </summary>
        public bool GetHideWellness()
        {
            return Task.Run(async () =>
            {
                try
                {
                    var stored = await SecureStorage.GetAsync(HideWellnessKey);
                    if (bool.TryParse(stored, out bool res))
                    {
                        return res;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }).Result;
        }
    }
}
