/*
 * Shows a page whose XAML-defined web view loads a fixed site when the page is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyProgramPage : ContentPage
    {
        public LoyaltyProgramPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the loyaltyPage web view.
            loyaltyPage.Source =new UrlWebViewSource
            {
                Url = "https://www.rewards-shop.example"
            };
        }
    }
}
