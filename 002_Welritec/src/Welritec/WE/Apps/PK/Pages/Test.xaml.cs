/*
 * Xamarin.Forms page whose constructor only loads its XAML layout, compiled rather than parsed at
 * runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Test : ContentPage
    {
        public Test()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
