using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Code-behind only loads the XAML; Prism's ViewModelLocator attaches LoginPageViewModel.
        /// </summary>
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
