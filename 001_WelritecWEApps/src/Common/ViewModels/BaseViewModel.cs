using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// A page that is its own view model: bind to it with BindingContext = this. IsBusy is the
    /// page's own.
    /// </summary>
    public class BaseViewModel : ContentPage
    {
        /// <summary>
        /// The page that last set itself as current.
        /// </summary>
        public static BaseViewModel Current { get; set; }

        public IUserDialogs Dialogs => UserDialogs.Instance;

        /// <summary>
        /// Raises PropertyChanged only when the value changes.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return false;
            }

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
