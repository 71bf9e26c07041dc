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
using lormevex.TalnoRen.Service.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PortalStandIn;
using Xunit;

namespace TalnoRen.Tests
{
    public class PortalSignInTests
    {
        private const string PortalUrl = "http://127.0.0.1:5081";

        /// <summary>Config reads the URL once, when any test first touches it (Strings does), so it is set as the tests load.</summary>
        [ModuleInitializer]
        internal static void PointTheAppAtThePortal() => Environment.SetEnvironmentVariable("TALNOREN_API_URL", PortalUrl + "/api");

        /// <summary>The services ApiConnectionBase resolves through the service locator.</summary>
        private sealed class Locator : ServiceLocatorImplBase
        {
            private readonly Dictionary<Type, object> _services;

            public Locator(SecuredStorage storage) =>
                _services = new Dictionary<Type, object> { [typeof(ISecuredStorage)] = storage, [typeof(ILogger)] = new AppCenterLogger(storage) };

            protected override object DoGetInstance(Type serviceType, string key) => _services[serviceType];

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { _services[serviceType] };
        }

        [Theory]
        [InlineData("Secret#1", SignInResponse.Success, true)]
        [InlineData("wrong", SignInResponse.Failed, false)]
        public async Task Sign_in_stores_the_portal_cookie_that_later_calls_send_back(string password, SignInResponse expected, bool signedIn)
        {
            // Config reads the URL once, so it is set before any connector runs.
            Environment.SetEnvironmentVariable("TALNOREN_API_URL", PortalUrl + "/api");
            await using var portal = await PortalServer.Start(PortalUrl);
            var storage = new SecuredStorage(new CryptoUtilities());
            Xamarin.Essentials.SecureStorage.Remove("pauthCookie");
            ServiceLocator.SetLocatorProvider(() => new Locator(storage));
            var serializer = new ZalrivioSerializerForRestSharp(new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore, DateTimeZoneHandling = DateTimeZoneHandling.Local, TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple, Converters = { new IsoDateTimeConverter() }
            });

            var answer = new LoginConnector(serializer).RequestSignIn(new LoginModel { UserName = "jdoe", Password = password, RememberMe = true });

            Assert.Equal(expected, answer.Response);
            Assert.Equal(signedIn, !string.IsNullOrWhiteSpace(storage.GetPAuthCookie()));
            var portalBase = new PortalBaseConnector(serializer);
            if (signedIn)
            {
                Assert.Equal("TR100001", portalBase.GetPolicyIdByUsername("jdoe").Values.Single());
            }
            else
            {
                Assert.Throws<UnauthorizedAccessException>(() => portalBase.GetPolicyIdByUsername("jdoe"));
            }
        }
    }
}
