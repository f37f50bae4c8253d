/*
 * Backs the MemberTNC page with no state or commands. Its empty OnNavigatedTo override means the
 * base class's navigation handling does not run on arrival.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    public class MemberTNCViewModel : BaseViewModel
    {
        #region Constructor

        public MemberTNCViewModel(INavigationService navigationService,
          IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        #endregion Constructor
    }
}
