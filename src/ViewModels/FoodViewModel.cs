/*
 * Backs a food page with no state or commands. OnNavigatedTo is overridden empty, so the base
 * class's navigation handling does not run on arrival.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    public class FoodViewModel : BaseViewModel
    {
        #region Constructor

        public FoodViewModel(INavigationService navigationService,
          IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        #endregion Constructor
    }
}
