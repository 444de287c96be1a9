using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Exceptions;

namespace Welritec.WE.Apps.Common.Helpers.REST
{
    /// <summary>
    /// JSON calls to the server (paths relative to Constants.ServerUri), sent with the bearer
    /// token when one is held. GetFromJsonAsync and Post throw when the call fails: NotFoundException
    /// on 404, UnauthorizedAccessException on 401 (after clearing a token that was sent),
    /// HttpRequestException otherwise, with the server's text as the message. With onlyOnline, a
    /// call fails at once when there is no internet.
    /// </summary>
    public static class RestHelper
    {
        public static async Task<TR> GetFromJsonAsync<TR>(string relUri, bool onlyOnline = false)
        {
            var withToken = HasToken();
            using (var client = Api.CreateHttpClient(withToken, onlyOnline))
            using (var response = await client.GetAsync(relUri).ConfigureAwait(false))
            {
                return await ReadAsync<TR>(response, withToken).ConfigureAwait(false);
            }
        }

        public static async Task<TR> Post<TR>(string relUri, object body, bool onlyOnline = false)
        {
            var withToken = HasToken();
            using (var client = Api.CreateHttpClient(withToken, onlyOnline))
            using (var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"))
            using (var response = await client.PostAsync(relUri, content).ConfigureAwait(false))
            {
                return await ReadAsync<TR>(response, withToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends the query's public properties as query parameters. Status is the HTTP status
        /// (OK is 200), or ConnectionError when no answer came; a failure's text is the
        /// Description.
        /// </summary>
        public static async Task<ApiResult<TR>> Get<TR, TQ>(string relUri, TQ query, bool onlyOnline = false)
        {
            var result = new ApiResult<TR>(default, ApiStatus.ConnectionError);
            try
            {
                var withToken = HasToken();
                using (var client = Api.CreateHttpClient(withToken, onlyOnline))
                using (var response = await client.GetAsync(relUri + Query(query)).ConfigureAwait(false))
                {
                    result.Status = (ApiStatus)(int)response.StatusCode;
                    result.R = await ReadAsync<TR>(response, withToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                result.Description = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// "?name=value&amp;..." from the object's public properties, each name starting lower-case
        /// (DeviceToken gives deviceToken); null values are left out.
        /// </summary>
        public static string Query(object query)
        {
            var pairs = query.GetType().GetProperties()
                .Select(p => new { Name = char.ToLowerInvariant(p.Name[0]) + p.Name.Substring(1), Value = p.GetValue(query) })
                .Where(x => x.Value != null)
                .Select(x => x.Name + "=" + Uri.EscapeDataString(Convert.ToString(x.Value, CultureInfo.InvariantCulture)));

            return "?" + string.Join("&", pairs);
        }

        static bool HasToken()
        {
            return !string.IsNullOrEmpty(Settings.AuthenticationToken);
        }

        static async Task<TR> ReadAsync<TR>(HttpResponseMessage response, bool withToken)
        {
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return string.IsNullOrEmpty(body) ? default : JsonConvert.DeserializeObject<TR>(body);
            }

            var message = string.IsNullOrEmpty(body) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : body;
            switch (response.StatusCode)
            {
                case HttpStatusCode.NotFound:
                    throw new NotFoundException(message);
                case HttpStatusCode.Unauthorized:
                    // The server no longer takes the token: sign out, as the sync code does on 401.
                    if (withToken)
                    {
                        SyncManager.ClearToken();
                    }
                    throw new UnauthorizedAccessException(message);
                default:
                    throw new HttpRequestException(message);
            }
        }
    }
}
