/*
 * Lets a user recover the e-mail addresses tied to their account by entering an ID number and a
 * mobile number. SubmitCommand checks that both fields are filled and then asks the Elvirix
 * service for matching e-mails. Any list it finds goes to RetrieveEmailPage under the "Emails"
 * key. Field errors reach the view through HasError and ErrorMessage pairs, and IsBusy is raised
 * only around the service call. A failed lookup, or one that finds no e-mails, shows a single
 * alert and the page stays.
 */
using Elvirix.Constants;
using Elvirix.Helpers;
using Elvirix.Model;
using Elvirix.Resources.Texts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Linq;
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
    public class ICLoginViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private string _idNo;
        private string _mobileNumber;
        private bool _idNoHasError;
        private bool _mobileNumberHasError;
        private Keyboard _idNoKeyboard;
        private Keyboard _mobileNumberKeyboard;
        private string _idNoErrorMessage;
        private string _mobileNumberErrorMessage;
        private string _idNoPlaceHolder;
        private string _mobileNumberPlaceHolder;

        public ICLoginViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IElvirixService elvirixService,
            IDialogService dialogService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
            SubmitCommand = new Command(SubmitClicked);
            // A numeric keypad for the ID and a telephone keypad for the mobile number. These only
            // shape input; neither value is checked for format before the lookup.
            IDNoKeyboard = Keyboard.Numeric;
            MobileNumberKeyboard = Keyboard.Telephone;
            IDNoHasError = false;
            MobileNumberHasError = false;
            IDNoPlaceHolder = $"ID No";
            MobileNumberPlaceHolder = $"Mobile No";
        }

        #region Command

        public Command SubmitCommand { get; set; }

        #endregion Command

        #region Property

        public string IDNo
        {
            get { return _idNo; }
            set { SetProperty(ref _idNo, value); }
        }

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }

        public bool IDNoHasError
        {
            get { return _idNoHasError; }
            set { SetProperty(ref _idNoHasError, value); }
        }

        public bool MobileNumberHasError
        {
            get { return _mobileNumberHasError; }
            set { SetProperty(ref _mobileNumberHasError, value); }
        }

        public Keyboard IDNoKeyboard
        {
            get { return _idNoKeyboard; }
            set { SetProperty(ref _idNoKeyboard, value); }
        }

        public Keyboard MobileNumberKeyboard
        {
            get { return _mobileNumberKeyboard; }
            set { SetProperty(ref _mobileNumberKeyboard, value); }
        }

        public string IDNoErrorMessage
        {
            get { return _idNoErrorMessage; }
            set { SetProperty(ref _idNoErrorMessage, value); }
        }

        public string MobileNumberErrorMessage
        {
            get { return _mobileNumberErrorMessage; }
            set { SetProperty(ref _mobileNumberErrorMessage, value); }
        }

        public string IDNoPlaceHolder
        {
            get { return _idNoPlaceHolder; }
            set { SetProperty(ref _idNoPlaceHolder, value); }
        }

        public string MobileNumberPlaceHolder
        {
            get { return _mobileNumberPlaceHolder; }
            set { SetProperty(ref _mobileNumberPlaceHolder, value); }
        }

        #endregion Property
        #region Method

        private async void SubmitClicked(object obj)
        {
            // Both fields are checked before returning, so both missing-field errors can show
            // together.
            var hasError = false;
            if (string.IsNullOrEmpty(IDNo))
            {
                IDNoHasError = true;
                IDNoErrorMessage = "ID No is required !";
                hasError = true;
            }
            else
            {
                IDNoHasError = false;
            }

            if (string.IsNullOrEmpty(MobileNumber))
            {
                MobileNumberHasError = true;
                MobileNumberErrorMessage = "Mobile No is required !";
                hasError = true;
            }
            else
            {
                MobileNumberHasError = false;
            }

            if (hasError)
            {
                return;
            }

            // IsBusy covers only the lookup, so the busy state is already off when navigation or
            // the alert begins.
            IsBusy = true;
            var lookupResponse = await _elvirixService.GetEmailUserNameLookups(IDNo, MobileNumber);
            IsBusy = false;

            // Navigation needs all three: a successful response, a non-null list and at least one
            // entry. A successful response with an empty list gets the same alert as a failed one.
            if (lookupResponse.IsSuccess && lookupResponse.Emails != null && lookupResponse.Emails.Any())
            {
                NavigationParameters parameters = new NavigationParameters();
                // RetrieveEmailPage is pushed onto the current stack with the list under "Emails",
                // so going back returns to this page.
                parameters.Add("Emails", lookupResponse.Emails);
                await NavigationService.NavigateAsync("RetrieveEmailPage", parameters);
            }
            else
            {
                await _dialogService.ShowAlertAsync("There is no emails associate with your Id No", "Info", "Ok");
                return;
            }
        }
        #endregion Method
    }
}
