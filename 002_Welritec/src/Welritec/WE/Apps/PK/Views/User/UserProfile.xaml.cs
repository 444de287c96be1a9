using Welritec.WE.Apps.Common.Models.User;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
    {
        public UserProfile(UserProfileModel person)
        {
            InitializeComponent();
            BindingContext = person;
        }
    }
}
