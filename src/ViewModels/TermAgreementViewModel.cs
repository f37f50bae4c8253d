/*
 * Backs the term agreement screen by handing its navigation and authentication services to the
 * base view model.
 */
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;

namespace Elvirix.ViewModels
{
    public class TermAgreementViewModel : BaseViewModel
    {
        public TermAgreementViewModel(INavigationService navigationService, IAuthenticationService authenticationService) :
            base(navigationService, authenticationService)
        {
        }

        /// <summary>
        /// Empty override, so arriving here reads no navigation parameters and starts no work.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
        }
    }
}
