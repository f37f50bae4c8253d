/*
 * Code-behind for a tabbed page that treats its BindingContext as a NavigationViewModel, starts a
 * store-location fetch when built and rechecks login when the membership handler runs.
 */
using System;
using System.Threading.Tasks;
using Elvirix.ViewModels.Navigation;
using Elvirix.ViewModels.ContactUs;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat;

namespace Elvirix.Views.Navigation
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class BottomNavigationPage : Xamarin.Forms.TabbedPage
    {
        private NavigationViewModel _context => (NavigationViewModel)this.BindingContext;
        private StoreLocationViewModel _storeLocationContext => (StoreLocationViewModel)this.BindingContext;
        public BottomNavigationPage()
		{
			InitializeComponent();
            // The fetch runs on a thread-pool thread and is not awaited, so the constructor
            // returns before the store location arrives.
            Task.Run(async () => await _context.GetStoreLocation());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private async void Membership_Appearing(object sender, EventArgs e)
        {
            // Runs again on every raised event, so the login state is refreshed each time.
            await _context.CheckIsLoggedIn();
        }
    }
}
