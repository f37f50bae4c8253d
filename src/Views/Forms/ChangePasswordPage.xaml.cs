/*
 * Code-behind for a XAML page compiled at build time; it only loads that layout.
 */
using Elvirix.Resources.Texts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DT = Elvirix.Resources.Texts;

namespace Elvirix.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        public ChangePasswordPage()
        {
            // Builds the XAML-declared controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
