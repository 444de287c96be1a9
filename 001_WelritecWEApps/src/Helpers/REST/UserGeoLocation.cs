/*
 * Wraps three geolocation calls, each returning an ApiResult that starts as InternalError and is
 * then updated from the HTTP response. GetConstituencies uses a disposable per-call client without
 * a token, while GetUserLocation and UpdateUserGeoLocation use the shared authorized client.
 * Exceptions become ConnectionError in the first call and ConfigurationIssue in the other two,
 * with the exception message as the description. A successful update stores the chosen
 * constituency id and code in Settings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Account.DTOs;
using Newtonsoft.Json;

namespace Welritec.WE.Apps.Helpers.REST
{
    public class UserGeoLocation
    {
        /// <summary>
        /// Private, so only the static members are used.
        /// </summary>
        UserGeoLocation()
        {
        }

        public static async Task<ApiResult<List<GeolocationDTO>>> GetConstituencies(ElectoralTierLevel geolocationType, long? parentId = 0)
        {
            // Passing false skips the token check; the using block disposes this client once the
            // call ends.
            using (HttpClient client = Api.CreateHttpClient(false))
            {
                // create result object
                var result = new ApiResult<List<GeolocationDTO>>(null, ApiStatus.InternalError);

                try
                {
                    // The enum goes in by name and parentId defaults to 0; a null parentId sends
                    // an empty value.
                    var response = await client.GetAsync($"Common/GetConstituencies?geolocationType={geolocationType}&parentId={parentId}");

                    var json = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        result.R = JsonConvert.DeserializeObject<List<GeolocationDTO>>(json);

						// A 204 body is empty, so R ends up null while Status becomes NoContent.
						result.Status = response.StatusCode == HttpStatusCode.NoContent ? ApiStatus.NoContent:  ApiStatus.OK;
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        // A 400 is reported as an invalid location, and the server body is kept as
                        // the description.
                        result.Status = ApiStatus.InvalidLocation;
                        result.Description = json;
                    }

                    Log.Trace(result.Status, "GetConstituencies");
                }
                catch (HttpRequestException hrex)
                {
                    // Network failures are logged separately but end with the same status as any
                    // other exception.
                    Log.Exception(hrex);
                    result.Status = ApiStatus.ConnectionError;
                    result.Description = hrex.Message;
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    result.Status = ApiStatus.ConnectionError;
                    result.Description = ex.Message;
                }

                return result;
            }
        }


        public static async Task<ApiResult<UserProfileDto>> GetUserLocation()
        {
            // The shared client is not disposed here, since other calls reuse it.
            HttpClient client = Api.GetAPIsClientWithAuth();

            var result = new ApiResult<UserProfileDto>(null, ApiStatus.InternalError);

            try
            {
                var response = await client.GetAsync(Constants.GetUserInfoWithLocation);

                var json = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    result.R = JsonConvert.DeserializeObject<UserProfileDto>(json);
                    result.Status = ApiStatus.OK;
                }
                else
                {
                    // Every non-success status, 401 included, is reported as InvalidLocation.
                    result.Status = ApiStatus.InvalidLocation;
                    result.Description = json;
                }

                Log.Trace(result.Status, "GetUserLocation");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                result.Status = ApiStatus.ConfigurationIssue;
                result.Description = ex.Message;
            }

            return result;
        }

        public static async Task<ApiResult<bool>> UpdateUserGeoLocation(int constituencyId, string code)
        {
            // The code argument is not sent; it is only stored in Settings on success.
            HttpClient client = Api.GetAPIsClientWithAuth();

            var result = new ApiResult<bool>(false, ApiStatus.InternalError);

            try
            {
                var postData = new List<KeyValuePair<string, string>>();
                {
                    postData.Add(new KeyValuePair<string, string>("geoLocId", constituencyId.ToString()));
                }

                var response = await client.PostAsync(Constants.UpdateUserGeoLocation, new FormUrlEncodedContent(postData));

                var description = await response?.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    // Settings change only after the server accepts the update; success sets R and
                    // leaves Status as first set.
                    Settings.ConstituencyId = constituencyId;
                    Settings.Constituency = code;
                    result.R = true;
                }
                else
                {
                    result.Status = ApiStatus.UserGeoLocationLogError;
                    result.Description = description;
                }

                Log.Trace(result.Status, "UpdateUserGeoLocation");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                result.Status = ApiStatus.ConfigurationIssue;
                result.Description = ex.Message;
            }

            return result;
        }
    }
}
