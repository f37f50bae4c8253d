/*
 * Backs a registration form. It holds translated placeholder text, the bound field values, and a
 * HasError flag plus message for each field, which the view can show under each input.
 * SignUpClicked first checks every required field, so all missing inputs are flagged in one pass,
 * then adds format checks for the email and the password length. Only when no check failed and the
 * agreement box is ticked does it send a SignupRequestModel to the service. A true result shows a
 * toast and navigates to LoginPage; the login command goes to LoginPage directly.
 */
using Elvirix.Enums;
using Elvirix.Extensions;
using Elvirix.Helpers;
using Elvirix.Resources.Texts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Elvirix.Model.ElvirixRequests;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class SignUpPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the properties declared further down. The remaining fields sit next
        /// to their own properties.
        /// </summary>
        private string _fullName, _dateOfBirth, _mobileNumber, _email, _remark,
        _fullNameErrorMessage;

        private readonly IDialogService _dialogService;
        private readonly IElvirixService _elvirixService;

        public SignUpPageViewModel(INavigationService navigationService,
                                    IAuthenticationService authenticationService,
                                    IDialogService dialogService,
                                   IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _dialogService = dialogService;
            _elvirixService = elvirixService;

            // These error flags start false, so the form opens without warnings. IdNoHasError and
            // PasswordHasError are not set here and start at the bool default, which is also
            // false. AcceptAgreement starts ticked, so a user who never touches the box passes the
            // agreement check.
            FullNameHasError = false;
            EmailHasError = false;
            DoBHasError = false;
            MobileHasError = false;
            AcceptAgreement = true;

            // Each placeholder is the translation for its key, passed through string.Format with
            // no arguments. That leaves the text unchanged as long as it contains no braces.
            IdPlaceholder = string.Format(TextsTranslateManager.Translate("IdNo"));
            NamePlaceholder = string.Format(TextsTranslateManager.Translate("FullName"));
            PasswordPlaceholder = string.Format(TextsTranslateManager.Translate("Password"));
            EmailPlaceholder = string.Format(TextsTranslateManager.Translate("Email"));
            MobilePlaceholder = string.Format(TextsTranslateManager.Translate("Mobile"));
            RemarkPlaceholder = string.Format(TextsTranslateManager.Translate("Remark"));

            LoginCommand = new Command(LoginClicked);
            SignUpCommand = new Command(SignUpClicked);
        }

        private string _idPlaceholder;
        public string IdPlaceholder
        {
            get { return _idPlaceholder; }
            set { SetProperty(ref _idPlaceholder, value); }
        }

        private string _namePlaceholder;
        public string NamePlaceholder
        {
            get { return _namePlaceholder; }
            set { SetProperty(ref _namePlaceholder, value); }
        }

        private string _passwordPlaceholder;
        public string PasswordPlaceholder
        {
            get { return _passwordPlaceholder; }
            set { SetProperty(ref _passwordPlaceholder, value); }
        }

        private string _emailPlaceholder;
        public string EmailPlaceholder
        {
            get { return _emailPlaceholder; }
            set { SetProperty(ref _emailPlaceholder, value); }
        }

        private string _mobilePlaceholder;
        public string MobilePlaceholder
        {
            get { return _mobilePlaceholder; }
            set { SetProperty(ref _mobilePlaceholder, value); }
        }

        private string _remarkPlaceholder;
        public string RemarkPlaceholder
        {
            get { return _remarkPlaceholder; }
            set { SetProperty(ref _remarkPlaceholder, value); }
        }



        public string FullName
        {
            get => _fullName;
            set => SetProperty(ref _fullName, value);
        }
        
        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string DateOfBirth
        {
            get => _dateOfBirth;
            set => SetProperty(ref _dateOfBirth, value);
        }

        public string Remark
        {
            get => _remark;
            set => SetProperty(ref _remark, value);
        }

        /// <summary>
        /// Error text for the full name, shown together with FullNameHasError. The other fields
        /// pair a message property with a HasError flag in the same way.
        /// </summary>
        public string FullNameErrorMessage
        {
            get => _fullNameErrorMessage;
            set => SetProperty(ref _fullNameErrorMessage, value);
        }

        private string _emailErrorMessage;
        public string EmailErrorMessage
        {
            get { return _emailErrorMessage; }
            set
            {
                SetProperty(ref _emailErrorMessage, value);
            }
        }


        //FullName----------------------------------
        
        private bool _fullNameHasError;
        public bool FullNameHasError
        {
            get { return _fullNameHasError; }
            set
            {
                SetProperty(ref _fullNameHasError, value);
            }
        }

        //Email----------------------------------
        
        private bool _emailHasError;
        public bool EmailHasError
        {
            get { return _emailHasError; }
            set
            {
                SetProperty(ref _emailHasError, value);
            }
        }

        //Date of Birth-------------------
        
        private bool _dobHasError;
        public bool DoBHasError
        {
            get { return _dobHasError; }
            set
            {
                SetProperty(ref _dobHasError, value);
            }
        }

        private string _dobErrorMessage;
        public string DobErrorMessage
        {
            get { return _dobErrorMessage; }
            set
            {
                SetProperty(ref _dobErrorMessage, value);
            }
        }
        
        //Mobile-------------------
        
        private bool _mobileHasError;
        public bool MobileHasError
        {
            get { return _mobileHasError; }
            set
            {
                SetProperty(ref _mobileHasError, value);
            }
        }

        private string _mobileErrorMessage;
        public string MobileErrorMessage
        {
            get { return _mobileErrorMessage; }
            set
            {
                SetProperty(ref _mobileErrorMessage, value);
            }
        }


        //IdNo----------------------------------
        
        private string _idNo;
        public string IdNo
        {
            get { return _idNo; }
            set
            {
                SetProperty(ref _idNo, value);
            }
        }

        private bool _idNoHasError;
        public bool IdNoHasError
        {
            get { return _idNoHasError; }
            set
            {
                SetProperty(ref _idNoHasError, value);
            }
        }

        private string _idNoErrorMessage;
        public string IdNoErrorMessage
        {
            get { return _idNoErrorMessage; }
            set
            {
                SetProperty(ref _idNoErrorMessage, value);
            }
        }


        //Password----------------------------------
        
        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                SetProperty(ref _password, value);
            }
        }

        private bool _passwordHasError;
        public bool PasswordHasError
        {
            get { return _passwordHasError; }
            set
            {
                SetProperty(ref _passwordHasError, value);
            }
        }

        private string _passwordErrorMessage;
        public string PasswordErrorMessage
        {
            get { return _passwordErrorMessage; }
            set
            {
                SetProperty(ref _passwordErrorMessage, value);
            }
        }

        /// <summary>
        /// Read only after every field check passes. When it is false, registration stops with an
        /// alert rather than a field error.
        /// </summary>
        private bool _acceptAgreement;
        public bool AcceptAgreement
        {
            get { return _acceptAgreement; }
            set
            {
                SetProperty(ref _acceptAgreement, value);
            }
        }

        //Command----------------------------------
        
        public Command LoginCommand { get; set; }
        public Command SignUpCommand { get; set; }

        /// <summary>
        /// Navigates by a relative name, so LoginPage is pushed onto the current stack rather than
        /// replacing it.
        /// </summary>
        private async void LoginClicked(object obj)
        {
            await NavigationService.NavigateAsync("LoginPage");
        }

        /// <summary>
        /// Each check sets or clears its own flag, and isInvalid only ever moves from false to
        /// true. One pass therefore marks every bad field at once instead of stopping at the first.
        /// A message is assigned only when its check fails, so old text stays in place after its
        /// flag is cleared and is replaced on the next failure.
        /// </summary>
        private async void SignUpClicked(object obj)
        {
            var isInvalid = false;
            
            // IsNullOrEmpty treats null and "" as missing, but a value made only of spaces, such
            // as " ", counts as filled in.
            if (string.IsNullOrEmpty(IdNo))
            {
                isInvalid = true;
                IdNoHasError = true;
                IdNoErrorMessage = "Id No is required !";
            }
            else
            {
                IdNoHasError = false;
            }


            if (string.IsNullOrEmpty(FullName))
            {
                isInvalid = true;
                FullNameHasError = true;
                FullNameErrorMessage = "Fullname is required !";
            }
            else
            {
                FullNameHasError = false;
            }
            
            if (string.IsNullOrEmpty(Password))
            {
                isInvalid = true;
                PasswordHasError = true;
                PasswordErrorMessage = "Password is required !";
            }
            else
            {
                PasswordHasError = false;
            }
            
            if (string.IsNullOrEmpty(Email))
            {
                isInvalid = true;
                EmailHasError = true;
                EmailErrorMessage = "Email is required !";
            }
            else
            {
                EmailHasError = false;
            }            
            
            if (string.IsNullOrEmpty(DateOfBirth))
            {
                isInvalid = true;
                DoBHasError = true;
                DobErrorMessage = "Birth date is required !";
            }
            else
            {
                DoBHasError = false;
            }            
            
            if (string.IsNullOrEmpty(MobileNumber))
            {
                isInvalid = true;
                MobileHasError = true;
                MobileErrorMessage = "Mobile number is required !";
            }
            else
            {
                MobileHasError = false;
            }



            // The format checks run after the required checks and can overwrite their result. For
            // the Email "abc", the required check clears EmailHasError, then the failed
            // CheckValidEmail sets it again with "Email is invalid !". An empty Email skips this
            // block and keeps the "required" message.
            if (!string.IsNullOrEmpty(Email))
            {
                if (!ElvirixHelpers.CheckValidEmail(Email))
                {
                    isInvalid = true;
                    EmailHasError = true;
                    EmailErrorMessage = "Email is invalid !";
                }
                else
                {
                    EmailHasError = false;
                }
            }

            if (!string.IsNullOrEmpty(Password))
            {
                // Length counts UTF-16 characters: "abc12" (5) fails and "abc123" (6) passes.
                if (Password.Length < 6)
                {
                    isInvalid = true;
                    PasswordHasError = true;
                    PasswordErrorMessage = "The minimum password length is 6 !";
                }
                else
                {
                    PasswordHasError = false;
                }
            }

            // Any failed check ends the method here without a dialog. The flags and messages set
            // above are the only feedback.
            if (isInvalid)
                return;
            
            // The agreement is checked only once every field is valid, so an unticked box is
            // reported only after the field errors are gone.
            if (!AcceptAgreement)
            {
                await _dialogService.ShowAlertAsync("Please accept agreement !", "Info", "Ok");
                return;
            }
            // IsBusy covers only the Register call, so the agreement alert above is never shown
            // under a busy state.
            IsBusy = true;
            // Command is filled from the Register enum value through GetStringValue. The form
            // values are copied as entered, including DateOfBirth, which stays a string.
            var isRegister = await _elvirixService.Register(new SignupRequestModel()
            {
                IdNo = this.IdNo,
                Name = this.FullName,
                Password = this.Password,
                MobileNo = this.MobileNumber,
                BirthDate = this.DateOfBirth,
                Email = this.Email,
                Command = ElvirixCommand.Register.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY"
            });
            IsBusy = false;
            // A false result ends the method with no message and leaves the form as filled in.
            if (isRegister)
            {
                // ShowToast is called without await, so the success message is showing while
                // LoginPage is being pushed.
                _dialogService.ShowToast("Your account has been registered successfully ! Please check your email", 5000);
                await NavigationService.NavigateAsync("LoginPage");
            }
        }
    }
}
