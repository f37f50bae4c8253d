/*
 * Xamarin.Forms page loaded from compiled XAML that ignores the back button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacebookPage : ContentPage
    {
        public FacebookPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page stays open.
            return true;
        }
    }
}
