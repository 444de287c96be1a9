/*
 * Sets up the user-type selection screen, binds it to its own inherited view-model members, and
 * opens the constituency page after data is posted.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserTypeSelection : UserTypeViewModel
    {
        public UserTypeSelection()
        {
            // Must run first, because frame and stepProgressBar only exist once the XAML is
            // loaded.
            InitializeComponent();

            frame.Margin = new Thickness(20, DpiFactor, 20, 0);
            InitProgressBar(stepProgressBar);

            OnDataPosted = async () => await Navigate(new Constituency());

            BindingContext = this;
        }
    }
}
