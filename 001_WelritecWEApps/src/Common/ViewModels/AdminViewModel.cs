using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Welritec.WE.Common.Models;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// A form page over the model M. PostDataCommand validates M, then runs PostData(M) and then
    /// OnDataPosted under the loading mask; a validation error or an exception's message is shown
    /// in an alert.
    /// </summary>
    public class AdminViewModel<TModel> : BaseViewModel where TModel : BaseModel, new()
    {
        /// <summary>
        /// M is created here, before the derived constructor's body runs.
        /// </summary>
        public AdminViewModel()
        {
            M = CreateModel();
            PostDataCommand = new Command(async () => await PostDataAsync());
        }

        public TModel M { get; set; }

        public ICommand PostDataCommand { get; }

        /// <summary>
        /// Runs after PostData has succeeded.
        /// </summary>
        public Func<Task> OnDataPosted { get; set; }

        /// <summary>
        /// Top margin that keeps the wizard's frame below its banner image.
        /// </summary>
        public double DpiFactor => 150;

        protected virtual TModel CreateModel()
        {
            return new TModel();
        }

        public virtual Task PostData(TModel dataModel)
        {
            return Task.CompletedTask;
        }

        public Task Navigate(Page page)
        {
            return Navigation.PushAsync(page);
        }

        protected void InitProgressBar(View progressBar)
        {
            progressBar.HorizontalOptions = LayoutOptions.Center;
        }

        async Task PostDataAsync()
        {
            // Validation may also normalise M (PhoneNumberModel does); null or "" means valid.
            var errors = M.GetValidationErrors();
            if (!string.IsNullOrEmpty(errors))
            {
                await DisplayAlert("WinElection", errors, "OK");
                return;
            }

            try
            {
                IsBusy = true;
                Dialogs.ShowLoading();
                await PostData(M);
                Dialogs.HideLoading();

                if (OnDataPosted != null)
                {
                    await OnDataPosted();
                }
            }
            catch (Exception ex)
            {
                Dialogs.HideLoading();
                await DisplayAlert("Error", ex.Message, "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
