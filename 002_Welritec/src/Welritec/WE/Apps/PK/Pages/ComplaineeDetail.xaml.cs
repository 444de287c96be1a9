/*
 * Code-behind for a Xamarin.Forms page whose layout comes entirely from its XAML, compiled at
 * build time.
 */
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaineeDetail : ContentPage
    {
        public ComplaineeDetail()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
