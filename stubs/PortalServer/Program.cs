// Stand-in for the portal API ({ApiUrl}/{Controller}/{Action}, replies ApiResponse<T>) and the alert server
// ({AlertServerUrl}/TalnoRenMobile): start, routing, sign-in cookie and the JSON rules the app's connectors expect.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using BraraRa.Models.Lib.Exceptions;
using BraraRa.Models.Responses;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace PortalStandIn
{
    public static class PortalServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";
        public const string AuthCookieName = "portalAuth";

        public static async Task Main(string[] args)
        {
            var (app, _) = Build(null, args);
            await app.RunAsync();
        }

        /// <summary>
        /// Starts the stand-in in this process with fresh data from the data file; dispose the handle to stop it.
        /// </summary>
        public static async Task<PortalServerHandle> Start(string url = DefaultUrl)
        {
            var (app, data) = Build(url, Array.Empty<string>());
            await app.StartAsync();
            return new PortalServerHandle(app, data, url);
        }

        private static (WebApplication, PortalData) Build(string url, string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var urls = (url ?? builder.Configuration["urls"] ?? DefaultUrl).Split(';', StringSplitOptions.RemoveEmptyEntries);
            if (urls.Any(u => !IPAddress.TryParse(new Uri(u).Host, out var ip) || !IPAddress.IsLoopback(ip)))
            {
                throw new InvalidOperationException("The portal stand-in listens on 127.0.0.1 only.");
            }
            builder.WebHost.UseUrls(urls);

            var data = PortalData.Load(Path.Combine(AppContext.BaseDirectory, "portal-data.json"));
            var routes = new Routes();
            AccountEndpoints.Register(routes);
            PolicyEndpoints.Register(routes);
            ClaimEndpoints.Register(routes);
            CoverageEndpoints.Register(routes);

            var app = builder.Build();
            app.MapGet("/alert/TalnoRenMobile", () =>
            {
                lock (data) return Results.Text(Json.Write(data.Alert), "application/json");
            });
            app.MapPost("/api/{controller}/{action}", async (HttpContext http, string controller, string action) =>
            {
                lock (data)
                {
                    if (data.ApiUnreachable)
                    {
                        http.Abort();
                        return Results.Empty;
                    }
                }
                if (!routes.TryGet(controller + "/" + action, out var route))
                {
                    return Results.NotFound();
                }
                var body = await new StreamReader(http.Request.Body).ReadToEndAsync();
                string reply;
                lock (data) reply = Json.Write(Answer(route, new Call(data, http, body)));
                return Results.Text(reply, "application/json");
            });
            return (app, data);
        }

        private static object Answer(Route route, Call call)
        {
            try
            {
                if (route.NeedsSignIn)
                {
                    call.RequireSignIn();
                }
                return new ApiResponse<object>(true, route.Handler(call));
            }
            catch (Refusal refusal)
            {
                return ApiResponse<object>.CreateFailedResponse(refusal.Message, refusal.ExceptionEnum);
            }
        }
    }

    /// <summary>
    /// A started stand-in: its live data (alert status, versions, accounts, policies, outbox, sessions) and its URL.
    /// </summary>
    public sealed class PortalServerHandle : IAsyncDisposable
    {
        private readonly WebApplication _app;

        internal PortalServerHandle(WebApplication app, PortalData data, string url)
        {
            _app = app;
            Data = data;
            Url = url;
        }

        public PortalData Data { get; }
        public string Url { get; }
        public string ApiUrl => Url + "/api";
        public string AlertUrl => Url + "/alert";

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }
    }

    /// <summary>
    /// Makes the app show an alert (Success false with one message); ExceptionEnum 4 means "sign in again".
    /// </summary>
    public sealed class Refusal : Exception
    {
        public Refusal(string message, ExceptionEnums exceptionEnum = ExceptionEnums.Null) : base(message)
        {
            ExceptionEnum = exceptionEnum;
        }

        public ExceptionEnums ExceptionEnum { get; }

        public static Refusal NotSignedIn() => new Refusal("Please sign in again.", ExceptionEnums.UnauthorizedAccessException);
    }

    public sealed class Route
    {
        public bool NeedsSignIn;
        public Func<Call, object> Handler;
    }

    /// <summary>
    /// The actions by "Controller/Action"; "Anon" ones answer without a signed-in user.
    /// </summary>
    public sealed class Routes
    {
        private readonly Dictionary<string, Route> _routes = new Dictionary<string, Route>(StringComparer.OrdinalIgnoreCase);

        public void Anon(string path, Func<Call, object> handler) => _routes.Add(path, new Route { Handler = handler });

        public void Auth(string path, Func<Call, object> handler) => _routes.Add(path, new Route { NeedsSignIn = true, Handler = handler });

        public bool TryGet(string path, out Route route) => _routes.TryGetValue(path, out route);
    }

    /// <summary>
    /// One request: its body, the signed-in account (from the portalAuth cookie) and the ownership checks.
    /// </summary>
    public sealed class Call
    {
        private readonly HttpContext _http;
        private readonly string _body;

        public Call(PortalData data, HttpContext http, string body)
        {
            Data = data;
            _http = http;
            _body = body;
        }

        public PortalData Data { get; }
        public Account User { get; private set; }

        public T Body<T>()
        {
            try
            {
                return Json.Read<T>(_body);
            }
            catch (JsonException)
            {
                throw new Refusal("The request could not be read.");
            }
        }

        public void RequireSignIn()
        {
            var token = _http.Request.Cookies[PortalServer.AuthCookieName];
            if (token == null || !Data.SignIns.TryGetValue(token, out var signIn) || signIn.Expires < DateTime.Now)
            {
                throw Refusal.NotSignedIn();
            }
            // Sliding expiry, as the portal's forms cookie.
            signIn.Expires = DateTime.Now.Add(signIn.Lifetime);
            User = Data.Account(signIn.Username) ?? throw Refusal.NotSignedIn();
        }

        /// <summary>
        /// A new token for the account, sent as the portalAuth cookie (12 hours with RememberMe, else 30 minutes).
        /// </summary>
        public void SignIn(Account account, bool rememberMe)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            var lifetime = rememberMe ? TimeSpan.FromHours(12) : TimeSpan.FromMinutes(30);
            Data.SignIns[token] = new SignIn { Username = account.Username, Lifetime = lifetime, Expires = DateTime.Now.Add(lifetime) };
            _http.Response.Headers.Append("Set-Cookie", $"{PortalServer.AuthCookieName}={token}; Path=/; HttpOnly");
        }

        public void SameUser(string username)
        {
            if (!string.Equals(username?.Trim(), User.Username, StringComparison.OrdinalIgnoreCase))
            {
                throw Refusal.NotSignedIn();
            }
        }

        public Policy Policy(Guid policyId) =>
            Data.PoliciesOf(User).FirstOrDefault(p => p.Id == policyId) ?? throw Refusal.NotSignedIn();

        public (Policy Policy, Pet Pet) Pet(string petId)
        {
            foreach (var policy in Data.PoliciesOf(User))
            {
                var pet = policy.Pets.FirstOrDefault(p => string.Equals(p.Id, petId?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (pet != null)
                {
                    return (policy, pet);
                }
            }
            throw Refusal.NotSignedIn();
        }
    }

    /// <summary>
    /// Newtonsoft.Json as the app uses it: PascalCase names, enums as integers, nulls left out, no "$type" written
    /// and any "$" member in a request ignored.
    /// </summary>
    public static class Json
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            TypeNameHandling = TypeNameHandling.None,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            Converters = { new SeedDateConverter() }
        };

        public static string Write(object value) => JsonConvert.SerializeObject(value, Settings);

        public static T Read<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        public static T Copy<T>(T value) => Read<T>(Write(value));
    }

    /// <summary>
    /// Numbers on the wire for the members the app names that 001's enums lack (API.md section 6), by meaning.
    /// </summary>
    public static class Wire
    {
        // SignInResponse, as the app's LoginViewModel names the cases.
        public const int SignInForbidden = 0;
        public const int SignInNoError = 1;
        public const int SignInFailed = 2;
        public const int SignInExpired = 3;
        public const int SignInActivationRequired = 4;
        public const int SignInUserNotRegistered = 5;
        public const int SignInActivationSent = 6;
        public const int SignInLockedOut = 7;
        public const int SignInMustReset = 8;
        public const int SignInError = 9;

        // ChangeCoverage PolicyState: a valid policy has no state of its own, so it gets the default (the app's
        // BeforeExpirationDate is 001's TooCloseToRenewal, as the service reads it).
        public const int PolicyStateNone = 0;

        // BillingResponse.PaymentTypeValue (PaymentTypes; PaymentOptions.EFT is Bank) and ReimbursementMethod.
        public const int PaymentCard = 1;
        public const int PaymentBank = 2;
        public const int PaymentPayroll = 3;
        public const int ReimbursementMail = 1;
        public const int ReimbursementDirectDeposit = 3;
    }
}
