/*
 * Takes the "RedemptionPin" navigation parameter on arrival and exposes it as a string for the
 * page to bind.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Shows the card's encrypted redemption PIN, passed as "RedemptionPin", as a QR code.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class RedemptionPinViewModel : BaseViewModel
    {
        private string _redemptionPin;

        public RedemptionPinViewModel(INavigationService navigationService,
                                      IAuthenticationService authenticationService)
            : base(navigationService, authenticationService)
        {
        }

        public string RedemptionPin
        {
            get { return _redemptionPin; }
            set { SetProperty(ref _redemptionPin, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // A null value leaves RedemptionPin null; any other value becomes text through
            // ToString.
            RedemptionPin = parameters["RedemptionPin"]?.ToString();
        }
    }
}
