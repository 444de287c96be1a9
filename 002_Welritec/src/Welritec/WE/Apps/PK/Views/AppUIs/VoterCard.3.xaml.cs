namespace Welritec.WE.Apps.PK.Views.AppUIs;

using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.PK.ViewModels;
using Welritec.WE.PK.Model;
using Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class VoterCard : BaseViewModel
{
    public VoterCard ()
    {
        // Builds the controls declared in the XAML; named elements stay null until this runs.
        InitializeComponent();
    }
}
