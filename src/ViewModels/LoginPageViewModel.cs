/*
 * Drives the sign-in screen and its side routes: e-mail and password sign-in, skipping sign-in,
 * sign-up, password recovery and ID-based e-mail lookup. LoginCommand validates both fields, signs
 * in through the authentication service and checks that the member has a card. It then stores the
 * credentials if asked, registers the device for push and enters the app. OnNavigatedTo records
 * whether the page was opened from inside the app, and GotoApp uses that flag either to go back or
 * to rebuild the navigation stack. GlobalSettings holds the shared session, remember-me and user
 * state written here.
 */
using Elvirix.Constants;
using Elvirix.Helpers;
using Elvirix.Model;
using Elvirix.Resources.Texts;
using Elvirix.Services.Interfaces;
using Plugin.DeviceInfo;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Keeps every member through linking, so bindings that reach these properties by name still
    /// resolve.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LoginPageViewModel : BaseViewModel
    {
        private string _password;
        private string _email;
        /// <summary>
        /// Set only from the NavigatedFromInternal parameter, and false unless that parameter
        /// arrives as true.
        /// </summary>
        private bool _isNavigatedFromInternal;
        private readonly IDialogService _dialogService;
        private readonly IElvirixService _elvirixService;
        private readonly IRequestService _requestService;
        private string _passwordPlaceHolder;
        private bool _passwordHasError;
        private string _passwordErrorMessage;
        private string _emailPlaceHolder;
        private bool _emailHasError;
        private string _emailErrorMessage;
        private bool _rememberLogin;

        public LoginPageViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IDialogService dialogService,
            IElvirixService elvirixService,
            IRequestService requestService) : base(navigationService, authenticationService)
        {
            _dialogService = dialogService;
            _requestService = requestService;
            _elvirixService = elvirixService;
            // Both error flags start cleared. Each of the five commands receives the view's
            // command parameter as obj.
            PasswordHasError = false;
            EmailHasError = false;
            EmailPlaceHolder = "Your email";
            PasswordPlaceHolder = $"Password";
            LoginCommand = new Command(LoginClicked);
            SkipLoginCommand = new Command(SkipLoginClicked);
            SignUpCommand = new Command(SignUpClicked);
            ForgotPasswordCommand = new Command(ForgotPasswordClicked);
            ICLoginCommand = new Command(ICLoginClicked);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Read only when the key is present. The cast needs a boxed bool, so a value of any
            // other type throws here.
            if (parameters["NavigatedFromInternal"] != null)
            {
                _isNavigatedFromInternal = (bool)parameters["NavigatedFromInternal"];
            }
        }

        #region Property

        public string PasswordPlaceHolder
        {
            get { return _passwordPlaceHolder; }
            set { SetProperty(ref _passwordPlaceHolder, value); }
        }

        public bool PasswordHasError
        {
            get { return _passwordHasError; }
            set { SetProperty(ref _passwordHasError, value); }
        }

        public string PasswordErrorMessage
        {
            get { return _passwordErrorMessage; }
            set { SetProperty(ref _passwordErrorMessage, value); }
        }

        public string EmailPlaceHolder
        {
            get { return _emailPlaceHolder; }
            set { SetProperty(ref _emailPlaceHolder, value); }
        }

        public bool EmailHasError
        {
            get { return _emailHasError; }
            set { SetProperty(ref _emailHasError, value); }
        }

        public string EmailErrorMessage
        {
            get { return _emailErrorMessage; }
            set { SetProperty(ref _emailErrorMessage, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public bool RememberLogin
        {
            get { return _rememberLogin; }
            set { SetProperty(ref _rememberLogin, value); }
        }

        public Command LoginCommand { get; set; }
        public Command SignUpCommand { get; set; }
        public Command ForgotPasswordCommand { get; set; }
        public Command ICLoginCommand { get; set; }
        public Command SkipLoginCommand { get; set; }


        #endregion Property

        /// <summary>
        /// Sends the push token, member ID, device ID and the e-mail just signed in with to the
        /// device-info endpoint. The reply is not used.
        /// </summary>
        private async Task RegisterOrUpdateDeviceInfo(string deviceToken, string memberId)
        {
            var url = EndPointConstant.GetLicenseServerUrl(EndPointConstant.UPDATE_DEVICE_INFO, null);
            var deviceInfo = new DeviceInfo 
            {
                MemberId = memberId,
                Token = deviceToken,
                DeviceId = CrossDeviceInfo.Current.Id,
                Email = Email
            };
            // If PostAsync throws, the exception reaches LoginClicked's catch, and the user sees
            // Invalid Login even though the credentials were accepted.
            await _requestService.PostAsync<DeviceInfo, string>(url, deviceInfo);
        }

        #region Method

        private async void LoginClicked(object obj)
        {
            // Both fields are checked before returning, so both required-field errors show at
            // once.
            var hasError = false;
            if (string.IsNullOrEmpty(Password))
            {
                PasswordHasError = true;
                PasswordErrorMessage = "Password is required !";
                hasError = true;
            }
            else
            {
                PasswordHasError = false;
            }

            if (string.IsNullOrEmpty(Email))
            {
                EmailHasError = true;
                EmailErrorMessage = "Email is required !";
                hasError = true;
            }
            else
            {
                EmailHasError = false;
            }

            if (hasError)
            {
                return;
            }

            // Only the failure paths below turn IsBusy off; it is still on when GotoApp runs.
            IsBusy = true;
            // Sign-in runs outside the try. The card lookup that follows runs whatever the sign-in
            // result is, and both results are then judged together.
            var result = await AuthenticationService.LoginAsync(Email, Password);
            try
            {
                var myCards = await _elvirixService.GetMyCards();

                // Entering the app needs all three: a non-null result, a successful login and at
                // least one card; otherwise the login is refused as "Invalid Login".
                if (result != null && result.LoginSuccess && myCards.HasCard)
                {
                    // Clears any earlier expiry flag, now that a fresh session exists.
                    GlobalSettings.SessionExpired = false;
                    // Credentials are stored only when remember-me is ticked. The password is
                    // encrypted before it goes to secure storage under "ElvirixPassword".
                    if (RememberLogin)
                    {
                        // With remember-me off, nothing stored is changed here, so values from an
                        // earlier remembered sign-in stay in GlobalSettings and secure storage.
                        GlobalSettings.RememberMe = RememberLogin;
                        GlobalSettings.UserName = Email;
                        var pwd = CryptoHelpers.EncryptString(Password);
                        await SecureStorageHelpers.SetValue("ElvirixPassword", pwd);
                    }
                    // If device token is not empty then register to push notif
                    if (!string.IsNullOrEmpty(GlobalSettings.DeviceToken))
                    {
                        // Registration uses the member ID from the sign-in result, so it happens
                        // only after a sign-in that passed the check above.
                        await RegisterOrUpdateDeviceInfo(GlobalSettings.DeviceToken, result.MemberID);
                    }
                    await GotoApp();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Invalid Login", "Info", "Ok");
                    IsBusy = false;
                }
            }
            catch (Exception)
            {
                // Any exception from the card lookup, credential storage, device registration or
                // navigation ends here with the same alert as a refused sign-in.
                await _dialogService.ShowAlertAsync("Invalid Login", "Info", "Ok");
                IsBusy = false;
                return;
            }
        }

        private async Task GotoApp()
        {
            if (_isNavigatedFromInternal)
            {
                await NavigationService.GoBackAsync();
            }
            else
            {
                await NavigationService.NavigateAsync("app:///MenuPage/NavigationPage/BottomNavigationPage");
            }
        }
        private async void SkipLoginClicked(object obj)
        {
            // Guest entry marks sign-in as not required and clears the cached user and the
            // remember-me flag. It then enters the app the same way a successful sign-in does.
            GlobalSettings.AuthRequired = false;
            GlobalSettings.RememberMe = false;
            GlobalSettings.UserInfo = null;
            await GotoApp();
        }

        private async void SignUpClicked(object obj)
        {
            // Relative navigation pushes onto the current stack, so going back returns to this
            // sign-in page.
            await NavigationService.NavigateAsync("SignUpPage");
        }
        private async void ForgotPasswordClicked(object obj)
        {
            // The command parameter must be the tapped Label. It gets a translucent background for
            // 100 ms as tap feedback, which is cleared before navigating.
            var label = obj as Label;
            label.BackgroundColor = Color.FromHex("#70FFFFFF");
            await Task.Delay(100);
            label.BackgroundColor = Color.Transparent;

            await NavigationService.NavigateAsync("RetrievePasswordPage");
        }

        private async void ICLoginClicked(object obj)
        {
            // Pushed onto the current stack like sign-up, so going back returns here.
            await NavigationService.NavigateAsync("ICLoginPage");
        }

        #endregion Method
    }
}
