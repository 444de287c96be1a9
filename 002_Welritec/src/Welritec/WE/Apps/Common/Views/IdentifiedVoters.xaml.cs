/*
 * Xamarin.Forms page, compiled from XAML, that creates its own view model and makes it the binding
 * source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.ViewModel;

namespace Welritec.WE.Apps.Common.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentifiedVoters : ContentPage
    {
        IdentifiedVotersViewModel ViewModel;
        public IdentifiedVoters()
        {
            InitializeComponent();
            // Assigned after InitializeComponent builds the XAML elements; the same instance is
            // also kept in the ViewModel field.
            BindingContext = ViewModel = new IdentifiedVotersViewModel();
        }

    }
}
