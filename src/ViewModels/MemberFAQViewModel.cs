/*
 * Backs the member FAQ page with no state or commands. Its empty OnNavigatedTo override means the
 * base class's navigation handling does not run on arrival.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    public class MemberFAQViewModel : BaseViewModel
    {
        #region Constructor

        public MemberFAQViewModel(INavigationService navigationService,
          IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        #endregion Constructor
    }
}
