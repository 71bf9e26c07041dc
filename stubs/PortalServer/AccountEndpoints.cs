// Stand-in for the portal API's sign-in and account controllers: Login, PortalBase, Account, ForgotInfo, Email,
// RegistrationValidation, Register, Activation and Profile.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using BraraRa.Models.DTO;
using BraraRa.Models.ForgotInfo;
using BraraRa.Models.Lib;
using BraraRa.Models.Lib.Authentication;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace PortalStandIn
{
    public static class AccountEndpoints
    {
        /// <summary>The request of Email/SendCustomEmail, its interface-typed member read as the one class the app sends.</summary>
        private sealed class CustomEmail
        {
            public string EmailAddress { get; set; }
            public string Subject { get; set; }
            public string TemplateName { get; set; }
            public ForgotInfoEmailViewModel EmailTypeModel { get; set; }
        }

        public static void Register(Routes routes)
        {
            routes.Anon("Login/RequestSignIn", SignIn);
            routes.Anon("PortalBase/CheckApiVersion", CheckApiVersion);
            routes.Auth("PortalBase/GetPolicyIdByUsername", call =>
            {
                call.SameUser(call.Body<string>());
                return call.Data.PoliciesOf(call.User).ToDictionary(p => p.Id, p => p.Number);
            });
            routes.Auth("PortalBase/GetPolicyInfoByUsername", call =>
            {
                call.SameUser(call.Body<string>());
                return call.Data.PoliciesOf(call.User)
                    .Select(p => new PolicyInfoDto { PolicyId = p.Id, PolicyNumber = p.Number, StartDate = p.StartDate, EndDate = p.EndDate }).ToList();
            });

            // Account/Get also serves password recovery before sign-in, so it gives names only.
            routes.Anon("Account/Get", call =>
            {
                var account = call.Data.Account(call.Body<string>()) ?? throw new Refusal("We could not find that account.");
                return new AccountDetails { Username = account.Username, FirstName = account.FirstName, LastName = account.LastName, IsActive = account.IsActive, ResetPassword = account.MustReset };
            });
            routes.Auth("Account/ChangePassword", ChangePassword);
            routes.Auth("Account/ChangeUsername", ChangeUsername);
            routes.Anon("Account/ResetPassword", call =>
            {
                var account = call.Data.Account(call.Body<string>()) ?? throw new Refusal("We could not reset the password.");
                account.Password = "Tmp" + RandomNumberGenerator.GetInt32(100000, 1000000) + "!";
                account.MustReset = true;
                account.FailedAttempts = 0;
                account.LockedUntil = null;
                return account.Password;
            });
            routes.Anon("ForgotInfo/GetUsernamesFromEmail", call =>
            {
                var email = call.Body<string>()?.Trim();
                return call.Data.Accounts.Where(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)).Select(a => a.Username).ToList();
            });
            routes.Anon("Email/SendCustomEmail", call =>
            {
                var email = call.Body<CustomEmail>();
                if (string.IsNullOrWhiteSpace(email?.EmailAddress))
                {
                    throw new Refusal("The email has no address.");
                }
                var model = email.EmailTypeModel ?? new ForgotInfoEmailViewModel();
                call.Data.Outbox.Add(new SentEmail
                {
                    To = email.EmailAddress, Subject = email.Subject, Template = email.TemplateName, FirstName = model.FirstName,
                    LastName = model.LastName, UserName = model.UserName, NewPassword = model.NewPassword, UrlLink = model.UrlLink
                });
                return null;
            });

            routes.Anon("RegistrationValidation/Validate", call =>
            {
                var model = call.Body<RegisterModel>() ?? new RegisterModel();
                var errors = new List<string>();
                if (string.IsNullOrWhiteSpace(model.FirstName) || string.IsNullOrWhiteSpace(model.LastName))
                {
                    errors.Add("Please enter your first and last name.");
                }
                if (!Regex.IsMatch(model.Email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    errors.Add("Please enter a valid email address.");
                }
                if (!Regex.IsMatch(model.UserName ?? "", @"^[A-Za-z0-9._@-]{4,50}$"))
                {
                    errors.Add("Usernames are 4 to 50 letters, digits or . _ @ -.");
                }
                errors.AddRange(PasswordProblems(model.Password, model.ConfirmPassword, model.UserName));
                return new ValidationResponse { IsValid = errors.Count == 0, ErrorMessages = errors };
            });
            routes.Anon("Register/GetUserExistenceStatus", call =>
            {
                var model = call.Body<CheckUserExistenceModel>() ?? new CheckUserExistenceModel();
                return new UserExistenceResponse
                {
                    UserExists = call.Data.Account(model.Username) != null,
                    HasHadPolicyWithUserName = UnregisteredPolicies(call.Data, model.Email, model.MonthOffset).Any()
                };
            });
            routes.Anon("Register/CreateAccount", call =>
            {
                var model = call.Body<CreateAccountModel>() ?? new CreateAccountModel();
                if (call.Data.Account(model.Username) != null)
                {
                    throw new Refusal("That username is already taken.");
                }
                var problems = PasswordProblems(model.Password, model.Password, model.Username);
                if (problems.Count > 0)
                {
                    throw new Refusal(problems[0]);
                }
                var account = new Account
                {
                    Username = model.Username.Trim(), Password = model.Password, FirstName = model.FirstName, LastName = model.LastName,
                    ActivationCode = Guid.NewGuid().ToString("N")
                };
                call.Data.Accounts.Add(account);
                return new AccountDetails { Username = account.Username, FirstName = account.FirstName, LastName = account.LastName, ActivationCode = account.ActivationCode };
            });
            routes.Anon("Register/ApplyUsernames", call =>
            {
                var model = call.Body<ApplyUsernameModel>() ?? new ApplyUsernameModel();
                var account = call.Data.Account(model.Username);
                var policies = UnregisteredPolicies(call.Data, model.Email, 0).ToList();
                if (account == null || account.IsActive || policies.Count == 0)
                {
                    throw new Refusal("No policy could be linked to that username.");
                }
                account.Email = model.Email.Trim();
                policies.ForEach(p => p.Usernames.Add(account.Username));
                return null;
            });
            // The activation link carries the code in Base64; either form is taken.
            routes.Anon("Activation/Activate", call =>
            {
                var code = call.Body<string>() ?? "";
                var account = call.Data.Accounts.FirstOrDefault(a => a.ActivationCode != null && (a.ActivationCode == code || Convert.ToBase64String(Encoding.UTF8.GetBytes(a.ActivationCode)) == code));
                if (account == null)
                {
                    return false;
                }
                account.IsActive = true;
                account.ActivationCode = null;
                return true;
            });

            routes.Auth("Profile/GetProfileData", call =>
            {
                var policy = call.Policy(call.Body<Guid>());
                return new ProfileDataResponse
                {
                    FirstName = policy.FirstName, LastName = policy.LastName, EmailAddress = policy.HolderEmail, PhoneNumber = policy.Phone,
                    SecondInsuredFirstName = policy.SecondInsured?.FirstName, SecondInsuredLastName = policy.SecondInsured?.LastName,
                    SecondInsuredEmail = policy.SecondInsured?.Email, SecondInsuredUsername = policy.SecondInsured?.Username, PolicyCanceled = policy.Canceled
                };
            });
            routes.Auth("Profile/ChangePhoneNumber", call =>
            {
                var model = call.Body<ChangePhoneNumberModel>() ?? new ChangePhoneNumberModel();
                var policy = call.Policy(model.PolicyId);
                var digits = new string((model.PhoneNumber ?? "").Where(char.IsDigit).ToArray());
                if (digits.Length == 11 && digits[0] == '1')
                {
                    digits = digits.Substring(1);
                }
                if (digits.Length != 10)
                {
                    return false;
                }
                policy.Phone = $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}";
                return true;
            });
        }

        private static object SignIn(Call call)
        {
            var model = call.Body<LoginModel>() ?? new LoginModel();
            var account = call.Data.Account(model.UserName);
            var rates = call.Data.Rates;
            ClientLoginResponse Answer(int code) => new ClientLoginResponse { Response = (SignInResponse)code, FailedAttempts = account?.FailedAttempts ?? 0 };

            if (account == null)
            {
                return Answer(Wire.SignInUserNotRegistered);
            }
            if (account.LockedUntil > DateTime.Now)
            {
                return Answer(Wire.SignInLockedOut);
            }
            if (account.Password != model.Password)
            {
                account.FailedAttempts++;
                if (account.FailedAttempts < rates.MaxFailedAttempts)
                {
                    return Answer(Wire.SignInFailed);
                }
                account.LockedUntil = DateTime.Now.AddMinutes(rates.LockoutMinutes);
                return Answer(Wire.SignInLockedOut);
            }
            if (!account.IsActive)
            {
                return Answer(Wire.SignInActivationRequired);
            }
            account.FailedAttempts = 0;
            account.LockedUntil = null;
            call.SignIn(account, model.RememberMe);
            return Answer(account.MustReset ? Wire.SignInMustReset : Wire.SignInNoError);
        }

        private static object CheckApiVersion(Call call)
        {
            var request = call.Body<ApiVersionRequest>() ?? new ApiVersionRequest();
            var versions = call.Data.Versions;
            var platform = versions.Minimum.ContainsKey(request.Platform ?? "") ? request.Platform : "Other";
            if (!int.TryParse(request.VersionNumber, out var major))
            {
                return new ApiVersionResponse { Error = true };
            }
            return new ApiVersionResponse { ForceUpdate = major < versions.Minimum[platform], UpdateAvailable = major < versions.Latest[platform] };
        }

        private static object ChangePassword(Call call)
        {
            var model = call.Body<ChangePasswordModel>() ?? new ChangePasswordModel();
            call.SameUser(model.Username);
            // Only a user who signed in with a temporary password may skip the current one.
            if (!call.User.MustReset && model.CurrentPassword != call.User.Password)
            {
                throw new Refusal("Please enter correct password.");
            }
            var problems = PasswordProblems(model.Password, model.PasswordConfirm, model.Username);
            if (model.Password == call.User.Password)
            {
                problems.Add("Please choose a password you have not used.");
            }
            if (problems.Count > 0)
            {
                throw new Refusal(problems[0]);
            }
            call.User.Password = model.Password;
            call.User.MustReset = false;
            return "Password changed.";
        }

        /// <summary>
        /// Renames the signed-in account; its policies, sign-ins and claim sessions follow the new name. A malformed or
        /// taken name fails the result with a message.
        /// </summary>
        private static object ChangeUsername(Call call)
        {
            var model = call.Body<ChangeUsernameModel>() ?? new ChangeUsernameModel();
            call.SameUser(model.Username);
            var newName = model.NewUsername?.Trim() ?? "";
            var result = new OperationResult();
            if (!Regex.IsMatch(newName, @"^[A-Za-z0-9._@-]{4,50}$"))
            {
                result.AddMessageAndFail("Usernames are 4 to 50 letters, digits or . _ @ -.");
                return result;
            }
            if (call.Data.Account(newName) != null)
            {
                result.AddMessageAndFail("That username is already taken.");
                return result;
            }
            var oldName = call.User.Username;
            bool Old(string name) => string.Equals(name, oldName, StringComparison.OrdinalIgnoreCase);
            foreach (var policy in call.Data.Policies)
            {
                policy.Usernames = policy.Usernames.Select(u => Old(u) ? newName : u).ToList();
                if (policy.SecondInsured != null && Old(policy.SecondInsured.Username))
                {
                    policy.SecondInsured.Username = newName;
                }
            }
            foreach (var signIn in call.Data.SignIns.Values.Where(s => Old(s.Username)))
            {
                signIn.Username = newName;
            }
            foreach (var session in call.Data.ClaimSessions.Where(s => Old(s.Username)))
            {
                session.Username = newName;
            }
            call.User.Username = newName;
            result.Success = true;
            return result;
        }

        /// <summary>8 to 32 characters with 3 of: lowercase, uppercase, digit, special; not the username.</summary>
        private static List<string> PasswordProblems(string password, string confirm, string username)
        {
            var problems = new List<string>();
            password ??= "";
            var kinds = new[] { password.Any(char.IsLower), password.Any(char.IsUpper), password.Any(char.IsDigit), password.Any(c => !char.IsLetterOrDigit(c)) }.Count(k => k);
            if (password.Length < 8 || password.Length > 32 || kinds < 3)
            {
                problems.Add("Passwords are 8 to 32 characters with 3 of: a lowercase letter, an uppercase letter, a number, a special character.");
            }
            if (string.Equals(password, username, StringComparison.OrdinalIgnoreCase))
            {
                problems.Add("The password cannot be the username.");
            }
            if (password != confirm)
            {
                problems.Add("Your password entries do not match.");
            }
            return problems;
        }

        /// <summary>Policies of the e-mail's holder with no username yet, in force or ended within the months given.</summary>
        private static IEnumerable<Policy> UnregisteredPolicies(PortalData data, string email, int monthOffset) =>
            data.Policies.Where(p => string.Equals(p.HolderEmail, email?.Trim(), StringComparison.OrdinalIgnoreCase) && p.Usernames.Count == 0
                                     && (!p.Canceled || p.EndDate >= DateTime.Today.AddMonths(-monthOffset)));
    }
}
