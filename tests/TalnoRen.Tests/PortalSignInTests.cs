/*
 * Calls the login, portal and account connectors directly against a locally started PortalServer,
 * with no screens in between. Each test builds a SecuredStorage, installs a Locator serving it,
 * and creates a serializer. It signs in with LoginConnector, whose stored cookie makes later
 * connector calls authorised. The tests then check both what the portal answers and what the
 * storage kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BraraRa.Models.Lib.Authentication;
using BraraRa.Models.Requests;
using CommonServiceLocator;
using lormevex.TalnoRen.Service.Connectors;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Logging;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories;
using lormevex.TalnoRen.Service.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PortalStandIn;
using Xunit;

// The tests share the device's state (service locator, secure storage), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalnoRen.Tests
{
    public class PortalSignInTests
    {
        private static readonly string PortalUrl = AppHarness.PortalUrl;

        /// <summary>The services ApiConnectionBase resolves through the service locator.</summary>
        private sealed class Locator : ServiceLocatorImplBase
        {
            /// <summary>
            /// Holds only two registrations, so resolving any other service type makes the
            /// dictionary indexer throw KeyNotFoundException.
            /// </summary>
            private readonly Dictionary<Type, object> _services;

            public Locator(SecuredStorage storage) =>
                _services = new Dictionary<Type, object> { [typeof(ISecuredStorage)] = storage, [typeof(ILogger)] = new AppCenterLogger(storage) };

            /// <summary>
            /// The key argument is ignored: each type has a single instance.
            /// </summary>
            protected override object DoGetInstance(Type serviceType, string key) => _services[serviceType];

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { _services[serviceType] };
        }

        /// <summary>
        /// TypeNameHandling.Auto writes type names only where the declared type differs from the
        /// actual one. Null values are left out of the JSON and dates are read in local time.
        /// </summary>
        private static ZalrivioSerializerForRestSharp Serializer() => new ZalrivioSerializerForRestSharp(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore, DateTimeZoneHandling = DateTimeZoneHandling.Local, TypeNameHandling = TypeNameHandling.Auto,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple, Converters = { new IsoDateTimeConverter() }
        });

        [Theory]
        [InlineData("Secret#1", SignInResponse.Success, true)]
        [InlineData("wrong", SignInResponse.Failed, false)]
        public async Task Sign_in_stores_the_portal_cookie_that_later_calls_send_back(string password, SignInResponse expected, bool signedIn)
        {
            await using var portal = await PortalServer.Start(PortalUrl);
            var storage = new SecuredStorage(new CryptoUtilities());
            // Clears any cookie left by an earlier test, so the failing row cannot pass on a stale
            // cookie.
            Xamarin.Essentials.SecureStorage.Remove("pauthCookie");
            // The provider builds a new Locator on each call, but every one wraps the same storage
            // instance, so the connectors and the test read the same cookie.
            ServiceLocator.SetLocatorProvider(() => new Locator(storage));
            var serializer = Serializer();

            var answer = new LoginConnector(serializer).RequestSignIn(new LoginModel { UserName = "jdoe", Password = password, RememberMe = true });

            Assert.Equal(expected, answer.Response);
            // A cookie is stored only on success. Whitespace or an empty string counts as none.
            Assert.Equal(signedIn, !string.IsNullOrWhiteSpace(storage.GetPAuthCookie()));
            var portalBase = new PortalBaseConnector(serializer);
            if (signedIn)
            {
                Assert.Equal("TR100001", portalBase.GetPolicyIdByUsername("jdoe").Values.Single());
            }
            else
            {
                // Without a stored cookie the portal refuses the call, and the connector turns
                // that refusal into UnauthorizedAccessException.
                Assert.Throws<UnauthorizedAccessException>(() => portalBase.GetPolicyIdByUsername("jdoe"));
            }
        }

        /// <summary>
        /// The second row renames to a username that already exists on the portal, so the rename
        /// must fail and leave everything as it was.
        /// </summary>
        [Theory]
        [InlineData("jdoe.renamed", true, "jdoe.renamed")]
        [InlineData("msmith", false, "jdoe")]
        public async Task Changing_the_username_renames_the_portal_account_and_the_stored_sign_in(string newName, bool renamed, string storedName)
        {
            await using var portal = await PortalServer.Start(PortalUrl);
            var storage = new SecuredStorage(new CryptoUtilities());
            ServiceLocator.SetLocatorProvider(() => new Locator(storage));
            var serializer = Serializer();
            // The cookie from this sign-in is what makes ChangeUserName's portal call authorised.
            // SaveAccount stores the name that the test later expects to be renamed.
            new LoginConnector(serializer).RequestSignIn(new LoginModel { UserName = "jdoe", Password = "Secret#1" });
            storage.SaveAccount("jdoe", "Secret#1");
            var manager = new AccountManager(new AccountConnector(serializer), new ProfileConnector(serializer), new AddressChangeConnector(serializer),
                storage, new CacheRepository(), new AppCenterLogger(storage), new ChangeCoverageConnector(serializer));

            var result = await manager.ChangeUserName(newName);

            Assert.Equal(renamed, result.Success);
            Assert.Equal(storedName, storage.GetUsername());
            // After a failed rename, AccountDetails, or its Username, is expected to be null.
            Assert.Equal(renamed ? newName : null, manager.AccountDetails?.Username);
            Assert.NotNull(portal.Data.Account(storedName));
            Assert.Equal(renamed, portal.Data.Account("jdoe") == null);
        }
    }
}
