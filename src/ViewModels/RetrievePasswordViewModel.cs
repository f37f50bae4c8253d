/*
 * Backs the forgotten-password page. The page binds Email and IdNo, and RetrieveCommand runs
 * RetrieveClicked. RetrieveClicked flags each empty field with its own message; if both fields are
 * filled, it passes them to the service's ForgotPassword while IsBusy is true. A true result shows
 * an alert and then navigates back; a false result shows an alert and leaves the page open with
 * what was typed.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Forgotten password: sends the e-mail and ID number to the server, which retrieves the
    /// password for that account.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class RetrievePasswordViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private string _email;
        private string _idNo;
        private Keyboard _keyboard;
        private string _emailPlaceHolder;
        private string _emailErrorMessage;
        private bool _emailHasError;
        private string _idPlaceHolder;
        private string _idErrorMessage;
        private bool _idHasError;

        public RetrievePasswordViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IElvirixService elvirixService,
            IDialogService dialogService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
            RetrieveCommand = new Command(RetrieveClicked);
            Keyboard = Keyboard.Default;
            EmailPlaceHolder = "Your email";
            IdPlaceHolder = "ID No";
        }

        #region Command

        public Command RetrieveCommand { get; set; }

        #endregion Command

        #region Property

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public string IdNo
        {
            get { return _idNo; }
            set { SetProperty(ref _idNo, value); }
        }

        public Keyboard Keyboard
        {
            get { return _keyboard; }
            set { SetProperty(ref _keyboard, value); }
        }

        public string EmailPlaceHolder
        {
            get { return _emailPlaceHolder; }
            set { SetProperty(ref _emailPlaceHolder, value); }
        }

        public string EmailErrorMessage
        {
            get { return _emailErrorMessage; }
            set { SetProperty(ref _emailErrorMessage, value); }
        }

        public bool EmailHasError
        {
            get { return _emailHasError; }
            set { SetProperty(ref _emailHasError, value); }
        }

        public string IdPlaceHolder
        {
            get { return _idPlaceHolder; }
            set { SetProperty(ref _idPlaceHolder, value); }
        }

        public string IdErrorMessage
        {
            get { return _idErrorMessage; }
            set { SetProperty(ref _idErrorMessage, value); }
        }

        public bool IdHasError
        {
            get { return _idHasError; }
            set { SetProperty(ref _idHasError, value); }
        }

        #endregion Property

        #region Method

        /// <summary>
        /// Both required checks run before returning, so both errors can show at once.
        /// </summary>
        private async void RetrieveClicked(object obj)
        {
            // IsNullOrEmpty lets whitespace through, so an e-mail of "  " counts as filled and
            // goes to the service as it is.
            EmailHasError = string.IsNullOrEmpty(Email);
            // Setting the message back to null when the field is filled clears an error left from
            // an earlier tap.
            EmailErrorMessage = EmailHasError ? "Email is required !" : null;
            IdHasError = string.IsNullOrEmpty(IdNo);
            IdErrorMessage = IdHasError ? "Id No is required !" : null;
            if (EmailHasError || IdHasError)
            {
                return;
            }

            // IsBusy covers only the service call and is cleared before either alert, so the busy
            // state is already off while the dialog shows.
            IsBusy = true;
            var isSent = await _elvirixService.ForgotPassword(Email, IdNo);
            IsBusy = false;

            if (isSent)
            {
                await _dialogService.ShowAlertAsync("Your password has been sent to your email", "Info", "Ok");
                // Navigation back waits until the alert's task completes, so the user sees the
                // confirmation before the page is left.
                await NavigationService.GoBackAsync();
            }
            else
            {
                // On failure nothing is cleared, so Email and IdNo keep their values for the user
                // to correct and retry.
                await _dialogService.ShowAlertAsync("Invalid Email or Id No", "Info", "Ok");
            }
        }

        #endregion Method
    }
}
