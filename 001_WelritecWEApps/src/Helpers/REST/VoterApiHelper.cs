/*
 * Calls the voter endpoints through the shared authorized client: it syncs a block of voters down,
 * posts a batch up, searches by national id near a location, and posts poll status, party
 * affiliation and phone changes. Each method starts from an ApiResult set to InternalError, maps
 * the HTTP outcome to an ApiStatus, and turns any exception into ConfigurationIssue with its
 * message. On a 401, SyncDownAsync and GetVotersAsync clear the stored credentials through
 * SyncManager.ClearToken and broadcast Logout via MessagingCenter. The device token is sent as a
 * GUID, in the query for reads and in the form data for most writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Extension;
using Welritec.WE.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Location = Xamarin.Essentials.Location;

namespace Welritec.WE.Apps.Helpers.REST
{
    public class VoterApiHelper 
    {
        /// <summary>
        /// Private, so the helper is used only through its static methods.
        /// </summary>
        private VoterApiHelper()
        {
        }

        /// <summary>
        /// The query carries the device token, syncDownTime as toDate, and blockId to select the
        /// block.
        /// </summary>
        public static async Task<ApiResult<List<VoterViewModel>>> SyncDownAsync(long syncDownTime, int blockId)
        {
            HttpClient client = Api.GetAPIsClientWithAuth();

            var result = new ApiResult<List<VoterViewModel>>(null, ApiStatus.InternalError);

            try
            {
                var voters = new List<VoterViewModel>();

                var response = await client.GetAsync($"{Constants.Voters.VoterSyncDownUri}?token={DeviceToken.TokenToGuid()}&toDate={syncDownTime}&blockId={blockId}");

                if (response.IsSuccessStatusCode)
                {
                    // The body is deserialized straight from the stream, so a large block is not
                    // first read into one string.
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (StreamReader streamReader = new StreamReader(stream))
                    using (JsonTextReader jsonReader = new JsonTextReader(streamReader))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        voters = serializer.Deserialize<List<VoterViewModel>>(jsonReader);
                    }

                    result.R = voters;

                    // An empty list is reported as DataInBlockExhausted, and R still holds that
                    // empty list.
                    if(voters.Count==0)
                    {
                        result.Status = ApiStatus.DataInBlockExhausted;
                    }
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Clearing the token first also strips the shared Authorization header, so the
                    // next login's token is used.
                    SyncManager.ClearToken();

                    result.Status = ApiStatus.AcccountMismatch;
                    // The sender is null; subscribers must register with sender type
                    // VoterApiHelper and the message Logout to receive it.
                    MessagingCenter.Send((VoterApiHelper)null, "Logout");
                }
                else
                {
                    // Other failures keep the server body as the description.
                    result.Description = await response.Content.ReadAsStringAsync();
                    result.Status = ApiStatus.SyncDownFailed;
                }

                Log.Trace(result.Status == ApiStatus.OK, "SyncDownAsync");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                result.Description = ex.Message;
                result.Status = ApiStatus.ConfigurationIssue;
            }

            return result;
        }

        public static async Task<ApiResult<bool>> SyncUpAsync(IEnumerable<VoterViewModel> voters)
        {
            var result = new ApiResult<bool>(false, ApiStatus.InternalError);

            // An empty list is not posted; it reports the local database's status instead.
            if (voters.Count() == 0)
            {
                result.Status = ApiStatus.LocalDbBad;

                Log.Trace(result.Status == ApiStatus.OK, "SyncUpAsync");

                return result;
            }

            // The client is fetched only after the empty check, so an empty batch makes no network
            // call.
            HttpClient client = Api.GetAPIsClientWithAuth();
            
            try
            {
                // The whole batch is posted as one UTF-8 JSON array.
                StringContent content = new StringContent(JsonConvert.SerializeObject(voters), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(Constants.Voters.VoterSyncUpUri, content);
                var description = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    result.R = true;
                }
                else
                {
                    result.Status = ApiStatus.InvalidOperation;
                }
                // The response body becomes the description on success and on failure alike.
                result.Description = description;

                Log.Trace(result.Status == ApiStatus.OK, "SyncUpAsync");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                result.Status = ApiStatus.ConfigurationIssue;
                result.Description = ex.Message;
            }

            return result;
        }

        public static async Task<ApiResult<List<VoterViewModel>>> GetVotersAsync(string cnic, Location location)
        {
            HttpClient client = Api.GetAPIsClientWithAuth();

            var apiResult = new ApiResult<List<VoterViewModel>>(null, ApiStatus.InternalError);

            // Starts empty and is replaced only after every row maps, so a failed or partial parse
            // still returns an empty list.
            var voters = new List<VoterViewModel>();

            try
            {
                // A null location sends 0 for both latitude and longitude.
                var uri = $"{Constants.Voters.VOTERS_SEARCH}{$"?token={DeviceToken.TokenToGuid()}"}&cnic={cnic}&lat={location?.Latitude ?? 0}&long={location?.Longitude ?? 0}";

                var resp = await client.GetAsync(uri);

                var json = await resp.Content.ReadAsStringAsync();

                if (resp.IsSuccessStatusCode)
                {
                    // The lower-cased body must contain bcode, sno, fname and gno; an empty array
                    // [] fails this check and becomes VoterNotAvailable without parsing.
                    var resultJsonString = json.ToLower();
                    if (resultJsonString.Contains("bcode") && resultJsonString.Contains("sno") && resultJsonString.Contains("fname") && resultJsonString.Contains("gno"))
                    {
                        // Parsing uses the unaltered json, because the property names read below
                        // are matched case-sensitively in camelCase.
                        JArray jArray = JArray.Parse(json);
                        // sNo and age arrive as strings and are converted, so an age of "300"
                        // overflows byte and lands in the catch as ConfigurationIssue; name, fName
                        // and adrress are cast to byte arrays, which decodes JSON strings as
                        // Base64.
                        voters = jArray.Select(p => new VoterViewModel
                        {
                            Id = (int)p["id"],
                            NationalId =	(int)p["nationalId"],
                            BCode =  (string)p["bCode"],
                            SNo = System.Convert.ToInt16((string)p["sNo"]),
                            GNo = (string)p["gNo"],
                            NameBytes = (byte[])p["name"],
                            FNameBytes = (byte[])p["fName"],
                            Age  = System.Convert.ToByte((string)p["age"]),
                            Gender	  = (Gender)(byte)p["g"],
                            AddressBytes = (byte[])p["adrress"],	 
                            Phone = (string)p["p"],	 
                            PollingStation = (string)p["ps"],	 
                            UC	 =	(string)p["uc"],	 
                            Area	 = (string)p["area"],	 
                            PAF = (PartyAffiliation)(byte)p["pa"],	 
                            BCode_Id = (int)p["bId"],	 
                            UpdatedBy = (string)p["ub"],	 

                        }).ToList();

                        apiResult.Status = ApiStatus.OK;
                    }
					else
					{
                        apiResult.Status = ApiStatus.VoterNotAvailable;
                    }
                }
                else if (resp.StatusCode == HttpStatusCode.Unauthorized)
                {
                    SyncManager.ClearToken();

                    apiResult.Status = ApiStatus.AcccountMismatch;
                    MessagingCenter.Send((VoterApiHelper)null, "Logout");
                }
                else
                {
                    // Other failures keep the raw body as the description.
                    apiResult.Status = ApiStatus.RequestFailed;
                    apiResult.Description = Api.GetJsonResponseString(json);
                }

                Log.Trace(apiResult.Status == ApiStatus.OK, "GetVotersAsync");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                apiResult.Description = ex.Message;
                apiResult.Status = ApiStatus.ConfigurationIssue;
            }

            // R is assigned after the try, so every path, including exceptions, returns a list
            // rather than null.
            apiResult.R = voters;
            return apiResult;
        }

        public static async Task<ApiResult<bool>> UpdateVotePollAsync(VoterViewModel info)
        {
            HttpClient client = Api.GetAPIsClientWithAuth();

            var apiResult = new ApiResult<bool>(false, ApiStatus.InternalError);

            try
            {
                Log.Trace("voter id :" + info.Id + "PAL = " + info.PA, "UpdateVotePollAsync");

                // Only the token and voter id are posted; PA appears in the log line but is not
                // sent.
                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("token", DeviceToken.TokenToGuid().ToString()));
                postData.Add(new KeyValuePair<string, string>("id", info.Id.ToString()));

                var resp = await client.PostAsync(Constants.VotePollStatusUri, new FormUrlEncodedContent(postData));

                if (resp.IsSuccessStatusCode)
                {
                    apiResult.R = true;
                }
                else
                {
                    // A failure sets only the status, with no description.
                    apiResult.Status = ApiStatus.VoterLogError;
                }

                // Logs the whole result object, while the other methods here log a success flag.
                Log.Trace(apiResult, "UpdateVotePollAsync");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                apiResult.Description = ex.Message;
                apiResult.Status = ApiStatus.ConfigurationIssue;
            }

            return apiResult;

        }

        public static async Task<ApiResult<bool>> UpdatePartyAffiliationAsync(VoterViewModel info)
        {
            HttpClient client = Api.GetAPIsClientWithAuth();

            var apiResult = new ApiResult<bool>(false, ApiStatus.InternalError);

            try
            {
                Log.Trace("voter id :" + info.Id + "party affliation : " + info.PA, "UpdatePartyAffiliationAsync");

                // Posts the token, the id and PA as partyAffiliation, with PA written through
                // ToString.
                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("token", DeviceToken.TokenToGuid().ToString()));
                postData.Add(new KeyValuePair<string, string>("id", info.Id.ToString()));
                postData.Add(new KeyValuePair<string, string>("partyAffiliation", info.PA.ToString()));

                var resp = await client.PostAsync(Constants.UpdateAffiliationUri, new FormUrlEncodedContent(postData));
                if (resp.IsSuccessStatusCode)
                {
                    apiResult.R = true;
                }
                else
                {
                    // A rejected update gives PartyAffliationLogError with no description.
                    apiResult.Status = ApiStatus.PartyAffliationLogError;
                }

                Log.Trace(apiResult.Status == ApiStatus.OK, "UpdatePartyAffiliationAsync");
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                apiResult.Description = ex.Message;
                apiResult.Status = ApiStatus.ConfigurationIssue;
            }

            return apiResult;
        }

        public static async Task<ApiResult<bool>> UpdatePhoneNumber(VoterViewModel info)
        {
			HttpClient client = Api.GetAPIsClientWithAuth();

			var apiResult = new ApiResult<bool>(false, ApiStatus.InternalError);

			try
			{
				Log.Trace("voter id :" + info.Id + "phone number : " + info.Phone, "UpdatePhoneNumber");

				var postData = new List<KeyValuePair<string, string>>();
				postData.Add(new KeyValuePair<string, string>("token", DeviceToken.TokenToGuid().ToString()));
				postData.Add(new KeyValuePair<string, string>("id", info.Id.ToString()));
				// Phone is posted as stored, with no formatting or checks here.
				postData.Add(new KeyValuePair<string, string>("phoneNo", info.Phone));

				var resp = await client.PostAsync(Constants.UpdatePhoneUri, new FormUrlEncodedContent(postData));
				if(resp.IsSuccessStatusCode)
				{
					apiResult.R = true;
                    // Only success sets a description, built by ToSimpleString from the current
                    // Status with Successfull.
                    apiResult.Description = apiResult.Status.ToSimpleString(ApiSucessFailurStatus.Successfull);
				}
				else
				{
					// Failure sets VoterPhoneLogError and leaves the description unset.
					apiResult.Status = ApiStatus.VoterPhoneLogError;

				}

				Log.Trace(apiResult.Status == ApiStatus.OK, "UpdatePhoneNumber");

			}
			catch (Exception ex)
			{
				Log.Exception(ex);
				apiResult.Description = ex.Message;
				apiResult.Status = ApiStatus.ConfigurationIssue;
			}

			return apiResult;
		}

        /// <summary>
        /// Ignores its argument and returns true for every voter.
        /// </summary>
        public static bool IsMyVoter(VoterViewModel voter)
        {
            return true;
        }
    }
}
