/*
 * Backs a PIN change screen for one card. The card number arrives as a navigation parameter, and
 * the view binds the two PIN entries. SubmitCommand validates both entries and then asks the
 * Elvirix service to change the PIN. Field errors reach the view through paired HasError and
 * ErrorMessage properties, whose setters raise change notifications through SetProperty. On
 * success the page shows a confirmation and navigates back; on failure it stays open with an
 * alert. OnNavigatedTo has to run before a submit, or no card number is sent.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Keeps every member through linking, so bindings that reach these properties by name still
    /// resolve.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ChangePINViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private string _newPIN;
        private string _confirmNewPIN;
        private bool _pinHasError;
        private bool _confirmPinHasError;
        private Keyboard _keyboard;
        private string _pinErrorMessage;
        private string _confirmPinErrorMessage;
        private string _pinPlaceHolder;
        private string _confirmPinPlaceHolder;
        private bool _isPassword;
        private string _cardNumber;

        public ChangePINViewModel(
            IDialogService dialogService,
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
            // Command hands the view's command parameter to SubmitClicked as obj, and
            // SubmitClicked does not use it.
            SubmitCommand = new Command(SubmitClicked);
            // The entries start masked with a numeric keypad, and both error flags start cleared,
            // so no error shows before the first submit.
            IsPassword = true;
            Keyboard = Keyboard.Numeric;
            PinHasError = false;
            ConfirmPinHasError = false;
            PinPlaceHolder = $"New PIN";
            ConfirmPinPlaceHolder = $"Confirm New PIN";
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // When the key is absent, CardNumber keeps its earlier value, which is null on a new
            // instance, and that value is what the PIN change call receives.
            if (parameters["CardNumber"] != null)
            {
                CardNumber = parameters["CardNumber"].ToString();
            }
        }

        #region Command

        public Command SubmitCommand { get; set; }

        #endregion Command

        #region Property

        public string NewPIN
        {
            get { return _newPIN; }
            set { SetProperty(ref _newPIN, value); }
        }

        public string ConfirmNewPIN
        {
            get { return _confirmNewPIN; }
            set { SetProperty(ref _confirmNewPIN, value); }
        }

        public bool PinHasError
        {
            get { return _pinHasError; }
            set { SetProperty(ref _pinHasError, value); }
        }

        public bool ConfirmPinHasError
        {
            get { return _confirmPinHasError; }
            set { SetProperty(ref _confirmPinHasError, value); }
        }

        public Keyboard Keyboard
        {
            get { return _keyboard; }
            set { SetProperty(ref _keyboard, value); }
        }

        public string PinErrorMessage
        {
            get { return _pinErrorMessage; }
            set { SetProperty(ref _pinErrorMessage, value); }
        }

        public string ConfirmPinErrorMessage
        {
            get { return _confirmPinErrorMessage; }
            set { SetProperty(ref _confirmPinErrorMessage, value); }
        }

        public string PinPlaceHolder
        {
            get { return _pinPlaceHolder; }
            set { SetProperty(ref _pinPlaceHolder, value); }
        }

        public string ConfirmPinPlaceHolder
        {
            get { return _confirmPinPlaceHolder; }
            set { SetProperty(ref _confirmPinPlaceHolder, value); }
        }

        public bool IsPassword
        {
            get { return _isPassword; }
            set { SetProperty(ref _isPassword, value); }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set { SetProperty(ref _cardNumber, value); }
        }

        #endregion Property

        #region Method

        private async void SubmitClicked(object obj)
        {
            // Both fields are checked before returning, so the user sees every missing-field error
            // from one tap.
            var hasError = false;
            if (string.IsNullOrEmpty(NewPIN))
            {
                PinHasError = true;
                PinErrorMessage = "PIN is required !";
                hasError = true;
            }
            else
            {
                PinHasError = false;
            }

            if (string.IsNullOrEmpty(ConfirmNewPIN))
            {
                ConfirmPinHasError = true;
                ConfirmPinErrorMessage = "Confirm PIN is required !";
                hasError = true;
            }
            else
            {
                ConfirmPinHasError = false;
            }

            // From here on both strings are non-empty, so calling Equals on ConfirmNewPIN cannot
            // hit a null.
            if (hasError) return;

            // Equals compares ordinally and is case-sensitive. "1234" and "1234 " differ, so in
            // that case only the confirm field is flagged and nothing is sent.
            if (!ConfirmNewPIN.Equals(NewPIN))
            {
                ConfirmPinHasError = true;
                ConfirmPinErrorMessage = "The Confirm PIN must equal to the PIN !";
                return;
            }
            else
            {
                ConfirmPinHasError = false;
            }

            // True is treated as success: the alert is shown, then GoBackAsync pops this page.
            // False shows Invalid Pin and keeps both entries for another try.
            var isChanged = await _elvirixService.ChangeCardPIN(CardNumber, NewPIN);

            if (isChanged)
            {
                await _dialogService.ShowAlertAsync("Your Pin Successfully Changed", "Info", "Ok");
                await NavigationService.GoBackAsync();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Invalid Pin", "Info", "Ok");
            }
        }

        #endregion Method
    }
}
