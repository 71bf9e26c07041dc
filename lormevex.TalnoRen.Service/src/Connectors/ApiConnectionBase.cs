/*
 * Holds the shared plumbing for the portal API connectors. Each call builds a fresh RestClient
 * aimed at ApiBaseUrl/ControllerName/method, posts a JSON body or none, attaches the stored
 * portalAuth cookie and unwraps the server's ApiResponse envelope. A derived class supplies only
 * ControllerName and thin methods that choose an overload. Failures become exceptions: transport
 * and HTTP errors, mapped server exception codes, and Success=false, where the first server
 * message is first shown in an alert. After a successful call, a portalAuth cookie in the response
 * replaces the stored one through ISecuredStorage, so the session token carries from one call to
 * the next.
 */
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Security;
using BraraRa.Models.Lib.Exceptions;
using BraraRa.Models.Responses;
using Plugin.DeviceInfo;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Cache;

namespace lormevex.TalnoRen.Service.Connectors
{
    /// <summary>
    /// Base class for connectors that post JSON to the portal API
    /// </summary>
    public abstract class ApiConnectionBase
    {
        /// <summary>
        /// The same name is used to send the stored token and to find its replacement among the
        /// response cookies.
        /// </summary>
        private const string AuthCookieName = "portalAuth";

        private ISecuredStorage _accountManager;
        private ILogger _logger;

        protected abstract string ControllerName { get; }

        /// <summary>
        /// Resolved from the global service locator on first use and then cached, so constructing a
        /// connector does not need ISecuredStorage to be registered yet; the first call does.
        /// </summary>
        protected ISecuredStorage AccountManager
        {
            get
            {
                if (_accountManager == null)
                {
                    _accountManager = ServiceLocator.Current.GetInstance<ISecuredStorage>();
                }
                return _accountManager;
            }
        }

        protected ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = ServiceLocator.Current.GetInstance<ILogger>();
                }
                return _logger;
            }
        }

        protected string ApiBaseUrl
        {
            get { return Config.ApiUrl; }
        }

        protected IZalrivioSerializerForRestSharp Serializer { get; }

        protected ApiConnectionBase(IZalrivioSerializerForRestSharp serializer)
        {
            Serializer = serializer;
        }

        /// <summary>
        /// Typed call that returns Data from ApiResponse&lt;TReturn&gt;. CheckForException runs
        /// before Success is read, because a status-0 or non-OK response may carry no deserialized
        /// Data. The cookie is stored last, so a failed call never overwrites the saved token.
        /// Example: GetSession posts a Guid to ChangeCoverage/GetSession and returns the DTO in
        /// Data.Data.
        /// </summary>
        protected virtual TReturn Post<TReturn, TPostData>(string method, TPostData postData)
        {
            var client = CreateClient(method);
            var request = CreateRequest(postData);

            // A missing or blank token sends the request with no cookie rather than an empty one.
            var authCookie = AccountManager.GetPAuthCookie();
            if (!string.IsNullOrWhiteSpace(authCookie))
            {
                request.AddCookie(AuthCookieName, authCookie);
            }

            var restResponse = client.Execute<ApiResponse<TReturn>>(request);

            CheckForException<TReturn, TPostData>(restResponse);

            if (!restResponse.Data.Success)
            {
                HandleSuccessFalseMessage(restResponse.Data.ApiMessages);
                // The exception text includes the concatenated messages only when there are two or
                // more; with zero or one it is empty, and a single message has already appeared in
                // the alert.
                var apiMessages = restResponse.Data != null && restResponse.Data.ApiMessages != null && restResponse.Data.ApiMessages.Count > 1
                    ? string.Concat(restResponse.Data.ApiMessages)
                    : "";
                throw new Exception($"Internal server error - API response. Method: {method} Controller: {ControllerName} Api Messages: {apiMessages}");
            }

            StoreAuthCookie(restResponse);

            return restResponse.Data.Data;
        }

        /// <summary>
        /// StatusCode 0 means no HTTP response arrived and becomes a ConnectionException, so
        /// callers can tell it apart from server errors. Any other status except OK becomes a plain
        /// Exception. On a 200 response, the two listed ExceptionEnum values become typed
        /// exceptions; all other values fall through, leaving Success to decide.
        /// </summary>
        private static void CheckForException<TReturn, TPostData>(IRestResponse<ApiResponse<TReturn>> response)
        {
            //No response from the server
            if (response.StatusCode == 0)
            {
                throw new ConnectionException(response.ErrorMessage, response.ErrorException);
            }

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(response.ErrorMessage, response.ErrorException);
            }

            switch (response.Data.ExceptionEnum)
            {
                case ExceptionEnums.PolicyNotSelectedException:
                    throw new PolicyNotSelectedException("Multiple policies exist");
                case ExceptionEnums.UnauthorizedAccessException:
                    throw new UnauthorizedAccessException("Unauthorized Access");
            }
        }

        /// <summary>
        /// Returns the whole envelope. It does not run CheckForException, so a missing response
        /// surfaces as a plain Exception rather than a ConnectionException, and ExceptionEnum
        /// values are not mapped. Success=false and cookie storage behave as in the typed overload.
        /// </summary>
        protected virtual ApiResponse Post<TPostData>(string method, TPostData postData)
        {
            var client = CreateClient(method);
            var request = CreateRequest(postData);

            var authCookie = AccountManager.GetPAuthCookie();
            if (!string.IsNullOrWhiteSpace(authCookie))
            {
                request.AddCookie(AuthCookieName, authCookie);
            }

            var restResponse = client.Execute<ApiResponse>(request);

            if (restResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(restResponse.ErrorMessage, restResponse.ErrorException);
            }

            if (!restResponse.Data.Success)
            {
                HandleSuccessFalseMessage(restResponse.Data.ApiMessages);
                var apiMessages = restResponse.Data != null && restResponse.Data.ApiMessages != null && restResponse.Data.ApiMessages.Count > 1
                    ? string.Concat(restResponse.Data.ApiMessages)
                    : "";
                throw new Exception($"Internal server error - API response. Method: {method} Controller: {ControllerName} Api Messages: {apiMessages}");
            }

            StoreAuthCookie(restResponse);

            return restResponse.Data;
        }

        /// <summary>
        /// Show the first API message to the user
        /// </summary>
        private void HandleSuccessFalseMessage(List<ApiMessage> apiMessages)
        {
            // A null or empty list shows nothing; when several messages come back, only the first
            // is displayed.
            if (apiMessages != null && apiMessages.Count > 0)
            {
                var userDialogs = ServiceLocator.Current.GetInstance<IUserDialogs>();
                var apiMessage = apiMessages.First();
                userDialogs.Alert(apiMessage.Message, Strings.Oops, Strings.OK);
            }
        }

        /// <summary>
        /// Sends a POST with no body and returns Data; like the untyped overload, it skips
        /// CheckForException and treats only a non-OK status as a transport error.
        /// </summary>
        protected virtual TReturn Post<TReturn>(string method)
        {
            var client = CreateClient(method);
            var request = CreateRequest();

            var authCookie = AccountManager.GetPAuthCookie();
            if (!string.IsNullOrWhiteSpace(authCookie))
            {
                request.AddCookie(AuthCookieName, authCookie);
            }

            var restResponse = client.Execute<ApiResponse<TReturn>>(request);

            if (restResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(restResponse.ErrorMessage, restResponse.ErrorException);
            }

            if (!restResponse.Data.Success)
            {
                HandleSuccessFalseMessage(restResponse.Data.ApiMessages);
                var apiMessages = restResponse.Data != null && restResponse.Data.ApiMessages != null && restResponse.Data.ApiMessages.Count > 1
                    ? string.Concat(restResponse.Data.ApiMessages)
                    : "";
                throw new Exception($"Internal server error - API response. Method: {method} Controller: {ControllerName} Api Messages: {apiMessages}");
            }

            StoreAuthCookie(restResponse);

            return restResponse.Data.Data;
        }

        private RestClient CreateClient(string method)
        {
            // Builds a User-Agent like "TalnoRenApp-{version}.{build}-{platform}-...". If the full
            // device query throws, it falls back to the shorter form.
            var userAgent = "TalnoRenApp-";
            // The interpolated string is built in full before the append, so a throw from any
            // device property leaves userAgent as just the prefix and the fallback adds no
            // duplicate text; if the fallback's own reads throw, the exception leaves
            // CreateClient.
            try
            {
                userAgent += $"{CrossDeviceInfo.Current.AppVersion}.{CrossDeviceInfo.Current.AppBuild}-{CrossDeviceInfo.Current.Platform}-{CrossDeviceInfo.Current.Version}-{CrossDeviceInfo.Current.Manufacturer}-{CrossDeviceInfo.Current.Model}-{CrossDeviceInfo.Current.VersionNumber}";
                Logger.LogError(new Exception("Debug UserAgent: " + userAgent), "ApiConnectionBase", "CreateClient");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "ApiConnectionBase", "CreateClient");
                userAgent += $"{CrossDeviceInfo.Current.AppVersion}.{CrossDeviceInfo.Current.AppBuild}-{CrossDeviceInfo.Current.Platform}";
            }

            // The base URL holds the full endpoint path, e.g. ApiBaseUrl/Account/Authenticate, and
            // the request adds no resource; 300000 ms is five minutes, and caching is off so every
            // call reaches the server.
            var client = new RestClient($"{ApiBaseUrl}/{ControllerName}/{method}")
            {
                Timeout = 300000,
                ReadWriteTimeout = 300000,
                UserAgent = userAgent,
                CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore)
            };
            client.AddHandler("application/json", Serializer);
            client.AddHandler("text/json", Serializer);
            client.AddHandler("text/x-json", Serializer);
            client.AddHandler("text/javascript", Serializer);
            client.AddHandler("*+json", Serializer);

            return client;
        }

        /// <summary>
        /// Used by the typed and untyped overloads; postData, even a bare string or Guid, is
        /// serialized through Serializer into the JSON body.
        /// </summary>
        private RestRequest CreateRequest<TPostData>(TPostData postData)
        {
            var request = new RestRequest()
            {
                Method = Method.POST,
                Timeout = 300000,
                ReadWriteTimeout = 300000
            };
            request.AddHeader("Accept", "application/json");
            request.AddHeader("Content-Type", "application/json");
            request.JsonSerializer = Serializer;
            // Forces the content type so the JSON handler deserializes the envelope even when the
            // server labels the body otherwise.
            request.OnBeforeDeserialization = resp => { resp.ContentType = "application/json"; };
            request.AddJsonBody(postData);

            return request;
        }

        private RestRequest CreateRequest()
        {
            var request = new RestRequest()
            {
                Method = Method.POST,
                Timeout = 300000
            };
            request.AddHeader("Accept", "application/json");
            request.AddHeader("Content-Type", "application/json");
            request.JsonSerializer = Serializer;
            request.OnBeforeDeserialization = resp => { resp.ContentType = "application/json"; };

            return request;
        }

        /// <summary>
        /// Replaces the stored token only when the response carries a portalAuth cookie with a
        /// non-blank value. Example: if the response cookies include no portalAuth, FirstOrDefault
        /// yields null, the conversion returns null, nothing is stored, and the previous token
        /// stays in use.
        /// </summary>
        private void StoreAuthCookie(IRestResponse restResponse)
        {
            var authCookie = restResponse.Cookies != null && restResponse.Cookies.Count > 0
                ? ConvertRestResponseCookie(AuthCookieName, restResponse.Cookies.FirstOrDefault(x => x.Name == AuthCookieName))
                : null;

            if (authCookie != null && !string.IsNullOrWhiteSpace(authCookie.Value))
            {
                AccountManager.SetPAuthCookie(authCookie.Value);
            }
        }

        /// <summary>
        /// A null input yields null; of the copied fields, StoreAuthCookie reads only Value.
        /// </summary>
        private HttpCookie ConvertRestResponseCookie(string cookieName, RestResponseCookie restCookie)
        {
            if (restCookie != null)
            {
                return new HttpCookie()
                {
                    Name = restCookie.Name,
                    Value = restCookie.Value,
                    HttpOnly = restCookie.HttpOnly,
                    Expires = restCookie.Expires
                };
            }

            return null;
        }
    }
}
