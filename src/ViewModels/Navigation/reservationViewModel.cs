/*
 * Adds nothing to BaseViewModel: the constructor only passes its services on, and OnNavigatedTo
 * ignores its parameters without calling the base.
 */
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels.Navigation
{
    public class reservationViewModel : BaseViewModel
    {
        public reservationViewModel(INavigationService navigationService, Services.Interfaces.IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
  
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
           
        }
    }
}
