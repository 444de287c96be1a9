using Welritec.WE.Apps.Common.ViewModels.Complaints;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Complaints : ContentPage
    {
        public HttpClient httpClient;

        public IList<SelectedListItemDto> Teams { get; set; }

        public ObservableCollection<SelectedListItemDto> TeamsCollection { get; set; }

        
        /// <summary>
        /// The title passed in is shown in the greivanceCode label, and Submit_Clicked later sends
        /// that label's text as GreivanceCode.
        /// </summary>
        public Complaints(string complaintTitle)
        {
            
            {
                InitializeComponent();

                greivanceCode.Text = complaintTitle;

                ComplaintsViewModel vm = new ComplaintsViewModel();

                // The XAML picker binds to ListOfOrganizations and M.SelectedOrganization, so the
                // view model must be the BindingContext before those bindings can resolve.
                BindingContext = vm;

                vm.OnDataPosted = async () =>
                {
                    await vm.GetOrganizations();
                };
            }
           



        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The picker's teams are loaded when the page appears without them; a failed load is
            // shown.
            var vm = (ComplaintsViewModel)BindingContext;
            try
            {
                if (vm.ListOfOrganizations.Count == 0)
                    await vm.GetOrganizations();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }
        }

        private async void Submit_Clicked(object sender, EventArgs e)
        {
            // Save
            var vm = this.BindingContext as ComplaintsViewModel;

            // No organization picked (M.SelectedOrganization null) or a null IntValue becomes
            // CategoryId 0.
            var complaintDTo = new ComplaintsDTO
            {
                CategoryId = vm.M.SelectedOrganization?.IntValue ?? 0,
                GreivanceCode = greivanceCode.Text,
                Subject = subject.Text,
                Description=description.Text
            };


            try
            {
                var result = await vm.PostComplaint(complaintDTo);

                // Only a result above zero opens the detail page. Zero or a negative result leaves
                // the user on this page, as does a failed post, which is shown.
                if (result > 0)
                {

                    await Navigation.PushAsync(new ComplaineeDetail());

                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }
        }
    }

}
