/*
 * Xamarin.Forms page whose XAML layout is compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{ 
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ComplaintRegistration : ContentPage
	{
		public ComplaintRegistration ()
		{
			// Creates the controls declared in the XAML before anything uses them.
			InitializeComponent ();
		}
	}
}
