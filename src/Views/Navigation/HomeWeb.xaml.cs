/*
 * Page whose web view reloads a fixed feedback address every time it appears, and which ignores
 * the hardware back button.
 */
using Prism.Unity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Elvirix.Views;

namespace Elvirix.Views.Navigation
{
	public partial class HomeWeb : ContentPage
	{
		public HomeWeb ()
		{
			InitializeComponent ();
        }

        protected override bool OnBackButtonPressed()
        {
            // True marks the back press as handled, so the page stays open.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            webview.Source = "https://apps.example/client/feedback/";
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
           
        }
    }
}
