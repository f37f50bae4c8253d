/*
 * Page hosting a web view that loads a fixed shop address each time the page appears. The hardware
 * back button is swallowed, and links with one particular scheme prefix open outside the app
 * instead of in the view.
 */
using System;
using Prism.Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Elvirix.Views;
using Xamarin.Forms.Internals;

namespace Elvirix.Views.Navigation
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoodMenu : ContentPage
    {
        public FoodMenu()
        {
            InitializeComponent();       
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            webview.Source = "https://shop.example/";
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the page is never popped this way.
            return true;
        }

        private void webview_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (e.Url.StartsWith("whatsapp"))
            {
                Device.OpenUri(new Uri(e.Url));
                // Cancelling stops the web view from trying to load a link it has already handed
                // to the system.
                e.Cancel = true;
            }
        }
    }
}
