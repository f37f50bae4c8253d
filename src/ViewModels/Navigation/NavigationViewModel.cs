using System.Threading.Tasks;
using Elvirix.Services.Interfaces;
using Elvirix.ViewModels.ContactUs;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels.Navigation
{
    /// <summary>
    /// The tabbed main page: holds the store list (the page reads its context as both), opens
    /// the inbox, and sends a guest who opens the Profile tab to sign in.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NavigationViewModel : StoreLocationViewModel
    {
        public NavigationViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService, elvirixService)
        {
            NotificationCommand = new Command(async () => await NavigationService.NavigateAsync("NotificationsPage"));
        }

        public Command NotificationCommand { get; set; }

        public Task GetStoreLocation() => LoadData();

        public async Task CheckIsLoggedIn()
        {
            if (!AuthenticationService.IsAuthenticated)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("NavigatedFromInternal", true);
                await NavigationService.NavigateAsync("LoginPage", parameters);
            }
        }
    }
}
