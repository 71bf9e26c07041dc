/*
 * Declares how a stored account is read and written: username and password, an auth cookie, the
 * current policy id and number, and flags for fingerprint use, policy cancellation and hiding
 * wellness. Each value is written through a bool-returning setter and read back through a matching
 * getter.
 */
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Security
{
    /// <summary>
    /// Secure storage for credentials, the current policy and login preferences; setters return
    /// bool.
    /// </summary>
    public interface ISecuredStorage
    {
        /// <summary>
        /// The policy id and number have separate getters. SaveCurrentPolicyPair writes both at
        /// once, while SetCurrentPolicyId takes only the id.
        /// </summary>
        Guid GetCurrentPolicyId();
        string GetCurrentPolicyNumber();
        string GetPassword();
        string GetPAuthCookie();

        bool GetUseFingerprint();

        string GetUsername();
        /// <summary>
        /// SaveAccount takes the username and password together, alongside the separate SetUsername
        /// and SetPassword.
        /// </summary>
        bool SaveAccount(string username, string password);

        bool SetUsername(string username);
        bool SetPassword(string password);
        bool RemoveAccountDetails();

        /// <summary>
        /// Stores the policy id together with its policy number.
        /// </summary>
        bool SaveCurrentPolicyPair(KeyValuePair<Guid, string> pair);

        bool SetPAuthCookie(string cookie);

        bool SetUseFingerprint(bool usefp);

        bool SetCurrentPolicyId(Guid guid);

        string GetUsernameFingerprint();
        bool SetUsernameFingerprint(string username);
        string GetRememberedUsername();
       
        bool SetRememberedUsername(string val);
        
        bool GetUserOfferedFingerPrint();
        bool SetUserOfferedFingerPrint(bool offered);
        bool GetPolicyCanceled();
        bool SetPolicyCanceled(bool b);
        bool SetHideWellness(bool value);
        bool GetHideWellness();
    }
}
