/*
 * Supplies the complaint screen. It loads organization choices from "complaints/getteams" into a
 * bindable collection and posts a complaint as JSON to "complaints/savecomplaint", returning the
 * server's numeric result. Both calls pass onlyOnline: true. CreateModel hands the base class a
 * fresh ComplaintsModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Newtonsoft.Json;

namespace Welritec.WE.Apps.Common.ViewModels.Complaints
{
    public class ComplaintsViewModel : AdminViewModel<ComplaintsModel>
    {
        #region INITIALIZATION

        protected override ComplaintsModel CreateModel()
        {
            return new ComplaintsModel();
        }

        public ObservableCollection<SelectedListItemDto> ListOfOrganizations { get; set; }

        public ComplaintsViewModel():base() {

            ListOfOrganizations = new ObservableCollection<SelectedListItemDto>();

        }



        /// <summary>
        /// Appends each fetched item without clearing the collection first, so calling this twice
        /// lists every organization twice.
        /// </summary>
        public async Task GetOrganizations() {
            var organizations = await RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>("complaints/getteams", onlyOnline: true);
            organizations.ForEach(x =>
            {
                ListOfOrganizations.Add(x);

            });
        }

        /// <summary>
        /// Returns the server's integer result only when the status is a success and that value is
        /// above zero. A failed status, or a result of zero or less, gives 0. Exceptions from the
        /// request are not caught here. The client is disposed when the using block ends.
        /// </summary>
        public async Task<int> PostComplaint(ComplaintsDTO complaintsDTO)
        {

            using (var httpClient = Api.CreateHttpClient(onlyOnline: true))
            {
                HttpResponseMessage responseMessage = await httpClient.PostAsync("complaints/savecomplaint", new StringContent(JsonConvert.SerializeObject(complaintsDTO), Encoding.UTF8, "application/json"));
                if (responseMessage.IsSuccessStatusCode)
                {
                    var result = JsonConvert.DeserializeObject(await responseMessage.Content.ReadAsStringAsync());

                    if (Convert.ToInt32(result) > 0)
                    {
                        return Convert.ToInt32(result);
                    }
                }
            }

            return 0;
        }

        #endregion
    }
}
