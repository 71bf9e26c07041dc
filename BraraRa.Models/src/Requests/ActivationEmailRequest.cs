/*
 * Bundles account, email, policy id, user name and activation email text as public fields, with no
 * validation.
 */
using BraraRa.Models.Lib;
using System;

namespace BraraRa.Models.Requests
{
    public class ActivationEmailRequest
    {
        public AccountDetails Account;

        public string Email;

        public Guid PolicyId;

        public string UserName;

        public string ActivationEmail;
    }
}
