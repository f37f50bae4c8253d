using System.Collections.Generic;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Last step of the first-time login: the member picks one of the e-mails found for the ID
    /// number ("Emails") and signs in with it and a password, exactly as on the sign-in page.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class RetrieveEmailViewModel : LoginPageViewModel
    {
        private IEnumerable<string> _emails;
        private Keyboard _keyboard;

        public RetrieveEmailViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IDialogService dialogService,
            IElvirixService elvirixService,
            IRequestService requestService) : base(navigationService, authenticationService, dialogService, elvirixService, requestService)
        {
            Keyboard = Keyboard.Default;
            SubmitCommand = LoginCommand;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            Emails = parameters["Emails"] as IEnumerable<string>;
        }

        #region Property

        public Command SubmitCommand { get; set; }

        public IEnumerable<string> Emails
        {
            get { return _emails; }
            set { SetProperty(ref _emails, value); }
        }

        /// <summary>
        /// The chosen e-mail is the user name that LoginCommand signs in with.
        /// </summary>
        public string SelectedEmail
        {
            get { return Email; }
            set { Email = value; }
        }

        public Keyboard Keyboard
        {
            get { return _keyboard; }
            set { SetProperty(ref _keyboard, value); }
        }

        #endregion Property
    }
}
