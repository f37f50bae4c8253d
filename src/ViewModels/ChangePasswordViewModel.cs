/*
 * Backs a change-password screen. The view binds the new and confirm entries, SubmitCommand
 * validates them, and the Elvirix service is then asked to change the password. Only the new
 * password is sent, with no card number or old password. Validation runs in three steps: required
 * fields, minimum length, then equality. The service is called only when all three pass. Success
 * shows a confirmation and pops the page; failure shows an alert and leaves the page open.
 */
using Elvirix.Resources.Texts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Keeps every member through linking, so bindings that reach these properties by name still
    /// resolve.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ChangePasswordViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private string _newPassword;
        private string _confirmNewPassword;
        private bool _passwordHasError;
        private bool _confirmPasswordHasError;
        private Keyboard _keyboard;
        private string _passwordErrorMessage;
        private string _confirmPasswordErrorMessage;
        private string _passwordPlaceHolder;
        private string _confirmPasswordPlaceHolder;
        private bool _isPassword;
        private string _cardNumber;

        public ChangePasswordViewModel(
            IDialogService dialogService,
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
            SubmitCommand = new Command(SubmitClicked);
            IsPassword = true;
            // Default keyboard, unlike the numeric keypad on the PIN screen, so letters can be
            // typed.
            Keyboard = Keyboard.Default;
            PasswordHasError = false;
            ConfirmPasswordHasError = false;
            // Placeholders come from the translation manager and follow the app's language, while
            // the error messages below are fixed English strings.
            PasswordPlaceHolder = $"{TextsTranslateManager.Translate("NewPassword")}";
            ConfirmPasswordPlaceHolder = $"{TextsTranslateManager.Translate("ConfirmNewPassword")}";
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        #region Command

        public Command SubmitCommand { get; set; }

        #endregion Command

        #region Property

        public string NewPassword
        {
            get { return _newPassword; }
            set { SetProperty(ref _newPassword, value); }
        }

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set { SetProperty(ref _confirmNewPassword, value); }
        }

        public bool PasswordHasError
        {
            get { return _passwordHasError; }
            set { SetProperty(ref _passwordHasError, value); }
        }

        public bool ConfirmPasswordHasError
        {
            get { return _confirmPasswordHasError; }
            set { SetProperty(ref _confirmPasswordHasError, value); }
        }

        public Keyboard Keyboard
        {
            get { return _keyboard; }
            set { SetProperty(ref _keyboard, value); }
        }

        public string PasswordErrorMessage
        {
            get { return _passwordErrorMessage; }
            set { SetProperty(ref _passwordErrorMessage, value); }
        }

        public string ConfirmPasswordErrorMessage
        {
            get { return _confirmPasswordErrorMessage; }
            set { SetProperty(ref _confirmPasswordErrorMessage, value); }
        }

        public string PasswordPlaceHolder
        {
            get { return _passwordPlaceHolder; }
            set { SetProperty(ref _passwordPlaceHolder, value); }
        }

        public string ConfirmPasswordPlaceHolder
        {
            get { return _confirmPasswordPlaceHolder; }
            set { SetProperty(ref _confirmPasswordPlaceHolder, value); }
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
            // Both required checks run before any return, so both missing-field errors can show
            // together.
            var hasError = false;
            if (string.IsNullOrEmpty(NewPassword))
            {
                PasswordHasError = true;
                PasswordErrorMessage = "Password is required !";
                hasError = true;
            }
            else
            {
                PasswordHasError = false;
            }

            if (string.IsNullOrEmpty(ConfirmNewPassword))
            {
                ConfirmPasswordHasError = true;
                ConfirmPasswordErrorMessage = "Confirm Password is required !";
                hasError = true;
            }
            else
            {
                ConfirmPasswordHasError = false;
            }

            // The length rule runs only on a non-empty password, so an empty one keeps the
            // required message. It can overwrite the false flag set above. "abc12" has 5
            // characters, so the flag becomes true with the minimum-length message. "abc123" has 6
            // characters and passes.
            if (!string.IsNullOrEmpty(NewPassword))
            {
                if (NewPassword.Length < 6)
                {
                    PasswordHasError = true;
                    PasswordErrorMessage = "Minimum Password length is 6 !";
                    hasError = true;
                }
                else
                {
                    PasswordHasError = false;
                }
            }

            // Reaching this point means both fields are non-empty and the password has at least 6
            // characters.
            if (hasError) return;

            // The comparison is ordinal, so "Secret1" and "secret1" do not match. Only the confirm
            // field is flagged, and PasswordHasError keeps the value set above.
            if (!ConfirmNewPassword.Equals(NewPassword))
            {
                ConfirmPasswordHasError = true;
                ConfirmPasswordErrorMessage = "The Confirm Password must equal to the Password !";
                return;
            }
            else
            {
                ConfirmPasswordHasError = false;
            }

            // True shows the success alert, and GoBackAsync then pops this page. False shows
            // Invalid Password and leaves both entries for another try.
            var isChanged = await _elvirixService.ChangePassword(NewPassword);

            if (isChanged)
            {
                await _dialogService.ShowAlertAsync("Your Password Successfully Changed", "Info", "Ok");
                await NavigationService.GoBackAsync();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Invalid Password", "Info", "Ok");
            }
        }

        #endregion Method
    }
}
