/*
 * Fetches the app server's status with a plain GET to AlertServerUrl/TalnoRenMobile. Unlike the
 * portal connectors it sends no auth cookie or custom user agent, and it expects AppServerStatus
 * JSON directly rather than wrapped in an ApiResponse envelope. Each call builds a new client and
 * request; the injected serializer is registered for the JSON content types, and the response is
 * always treated as JSON.
 */
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using RestSharp;
using System;
using System.Net.Cache;

namespace lormevex.TalnoRen.Service.Connectors
{
    /// <summary>
    /// A basic connector to use when making calls to the Alert Server 
    /// or other endpoints that do not use the portal API
    /// </summary>
    public class AlertServerConnector : IAlertServerConnector
    {
        /// <summary>
        /// Read from Config on every access, so a changed AlertServerUrl takes effect on the next
        /// call.
        /// </summary>
        protected string BaseUrl
        {
            get { return Config.AlertServerUrl; }
        }

        protected string ControllerName
        {
            get { return "TalnoRenMobile"; }
        }

        protected IZalrivioSerializerForRestSharp Serializer { get; }

        public AlertServerConnector(IZalrivioSerializerForRestSharp serializer)
        {
            Serializer = serializer;
        }

        /// <summary>
        /// Get the current status of the app server
        /// </summary>
        public AppServerStatus GetAppServerStatus()
        {
            var client = CreateClient();
            var request = CreateRequest();

            var restResponse = client.Execute<AppServerStatus>(request);

            //Non-200 response
            if (!restResponse.IsSuccessful)
            {
                // IsSuccessful is false both for non-2xx statuses and when no response arrived
                // (StatusCode 0), so every failure ends in this one generic exception and
                // RestSharp's error details are dropped.
                throw new Exception("Error getting server status");
            }

            return restResponse.Data;
        }

        private RestClient CreateClient()
        {
            // 300000 ms is five minutes; caching is turned off so each status check reaches the
            // server.
            var client = new RestClient($"{BaseUrl}/{ControllerName}")
            {
                Timeout = 300000,
                ReadWriteTimeout = 300000,
                CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore)
            };
            client.AddHandler("application/json", Serializer);
            client.AddHandler("text/json", Serializer);
            client.AddHandler("text/x-json", Serializer);
            client.AddHandler("text/javascript", Serializer);
            client.AddHandler("*+json", Serializer);

            return client;
        }

        private RestRequest CreateRequest()
        {
            var request = new RestRequest()
            {
                Method = Method.GET,
                Timeout = 300000
            };
            request.AddHeader("Accept", "application/json");
            request.AddHeader("Content-Type", "application/json");
            request.JsonSerializer = Serializer;
            // Forces the content type so the JSON handlers registered above are chosen whatever
            // type the server reports.
            request.OnBeforeDeserialization = resp => { resp.ContentType = "application/json"; };

            return request;
        }
    }
}
