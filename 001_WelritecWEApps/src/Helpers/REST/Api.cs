/*
 * Builds HttpClient instances for the main server and the logs server. CreateHttpClient and
 * CreateAnalysisClient make a fresh client on each call, while Client and AnalyticsClient each
 * lazily create one shared static client and then keep it. The bearer header on the shared clients
 * is copied from Settings.AuthenticationToken only when the header is absent, so a new token takes
 * effect only after CleanAuthToken strips the old header.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using Xamarin.Essentials;

namespace Welritec.WE.Apps.Helpers.REST
{
    using System.Net.Http;

    public class Api
    {
        /// <summary>
        /// Shared main-server client; created by Client, reused by GetAPIsClientWithAuth and
        /// CleanAuthToken, and not replaced once built.
        /// </summary>
        static HttpClient _client;

        /// <summary>
        /// Shared logs-server client; stays null until AnalyticsClient creates it, which
        /// CleanAuthToken checks for.
        /// </summary>
        static HttpClient _analyticsClient;

        /// <summary>
        /// Builds a new client on each call; the caller owns it and should dispose it. With
        /// onlyOnline and no internet it throws instead.
        /// </summary>
        public static HttpClient CreateHttpClient(bool addAuthorizationHeader = true, bool onlyOnline = false)
        {
            // Local or constrained network access counts as offline too, because only
            // NetworkAccess.Internet passes this check.
            if (onlyOnline && Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                throw new HttpRequestException("No Internet");
            }

            // Per-call clients time out after 160 seconds, while the shared clients and the
            // analysis client wait 160 minutes.
            var client = new HttpClient
            {
                MaxResponseContentBufferSize = Constants.MaxResponseBufferSize,
                BaseAddress = Constants.ServerUri,
                Timeout = TimeSpan.FromSeconds(160)
            };

            var mediaType = new MediaTypeWithQualityHeaderValue("application/json");

            client.DefaultRequestHeaders.Accept.Add(mediaType);

            if (addAuthorizationHeader)
            {
                // An empty or null token throws here, so a client requested with authorization is
                // never handed out without the bearer header.
                if (string.IsNullOrEmpty(Settings.AuthenticationToken))
                {
                    throw new InvalidOperationException("Auth token is missing");
                }

                if (!client.DefaultRequestHeaders.Contains("Authorization"))
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Settings.AuthenticationToken);
                }
            }

            return client;
        }

        /// <summary>
        /// Unlike CreateHttpClient, it skips the connectivity check and the Accept header, and it
        /// adds the bearer header from whatever token is stored, empty included.
        /// </summary>
        public static HttpClient CreateAnalysisClient()
        {
            var client = new HttpClient
            {
                MaxResponseContentBufferSize = Constants.MaxResponseBufferSize,
                BaseAddress = Constants.LogsServerUri,
                Timeout = TimeSpan.FromMinutes(160)
            };

            if (!client.DefaultRequestHeaders.Contains("Authorization"))
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Settings.AuthenticationToken);
            }

            return client;
        }

        /// <summary>
        /// Created on first access with only the JSON Accept header; GetAPIsClientWithAuth adds the
        /// Authorization header afterwards.
        /// </summary>
        public static HttpClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = (new HttpClient
                    {
                        MaxResponseContentBufferSize = Constants.MaxResponseBufferSize,
                        BaseAddress = Constants.ServerUri,
                        Timeout = TimeSpan.FromMinutes(160)
                    });

                    var mediaType = new MediaTypeWithQualityHeaderValue("application/json");

                    _client.DefaultRequestHeaders.Accept.Add(mediaType);
                }
                return _client;
            }
        }

        /// <summary>
        /// The header is set on first access and again after CleanAuthToken removes it, so a token
        /// changed by logging out and in is applied.
        /// </summary>
        public static HttpClient AnalyticsClient {
            get {
              if(_analyticsClient == null){
                _analyticsClient = (new HttpClient
                    {
                        MaxResponseContentBufferSize = Constants.MaxResponseBufferSize,
                        BaseAddress = Constants.LogsServerUri,
                        Timeout = TimeSpan.FromMinutes(160)
                    });
              }

              if(!_analyticsClient.DefaultRequestHeaders.Contains("Authorization")){
                _analyticsClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + Settings.AuthenticationToken);
              }

              return _analyticsClient;
            }
        }

        /// <summary>
        /// Private, so the type is used only through its static members.
        /// </summary>
        Api()
        {
           
        }

        /// <summary>
        /// Adds the token only when no Authorization header exists yet.
        /// </summary>
        public static HttpClient GetAPIsClientWithAuth()
        {
            if (!Client.DefaultRequestHeaders.Contains("Authorization"))
            {
                Client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Settings.AuthenticationToken);
            }
            // Returning _client works because the Client reads above create it when it is still
            // null.
            return _client;
        }

        /// <summary>
        /// After removal, the next GetAPIsClientWithAuth call, or AnalyticsClient access, re-adds
        /// the header using the current token.
        /// </summary>
        public static void CleanAuthToken()
        {
            // Reading Client here creates the shared client if it does not exist yet, so the
            // removal never runs on null.
            if (Client.DefaultRequestHeaders.Contains("Authorization"))
            {
                Client.DefaultRequestHeaders.Remove("Authorization");
            }
            _analyticsClient?.DefaultRequestHeaders.Remove("Authorization");

        }

        /// <summary>
        /// Appends the device token as a GUID string under the key token; a null list is skipped,
        /// and true is returned in every case.
        /// </summary>
        public static bool AddDeviceToken(List<KeyValuePair<string, string>> postData)
        {
            postData?.Add(new KeyValuePair<string, string>("token", DeviceToken.TokenToGuid().ToString()));

            return true;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static string GetJsonResponseString(string _jsonString)
        {
            return _jsonString;
        }
    }
}
