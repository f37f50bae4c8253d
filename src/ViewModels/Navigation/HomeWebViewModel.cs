/*
 * Sets IsBusy to true on every arrival at its page. No code in this class clears it again.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;

namespace Elvirix.ViewModels.Navigation
{
    public class HomeWebViewModel : BaseViewModel
    {
        public HomeWebViewModel(INavigationService navigationService, IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            IsBusy = true;
        }
    }
}
