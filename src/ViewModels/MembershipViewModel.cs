/*
 * Backs the membership menu. It shows the cached member name and ID and maps each menu row to a
 * page or to sign-out. Most row commands flash the tapped row's Grid and start navigating at the
 * same moment, because the highlight is not awaited. The constructor does not fill the header, so
 * GetUserInfo has to be called for that. Logout clears the same GlobalSettings values that the
 * sign-in page writes.
 */
using Elvirix.Constants;
using Elvirix.Helpers;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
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
    public class MembershipViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private string _userName;
        private string _profileImage;
        private string _memberID;

        #region Constructor

        public MembershipViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            // Assigned straight to the field, skipping SetProperty, so this initial image raises
            // no change notification.
            _profileImage = "profile_icon.png";
            MemberShipCommand = new Command(MemberButtonClicked);
            EditCommand = new Command(EditButtonClicked);
            InterestsCommand = new Command(InterestsButtonClicked);
            SettingsCommand = new Command(SettingsButtonClicked);
            ProfileCommand = new Command(ProfileButtonClicked);
            ChangePasswordCommand = new Command(ChangePasswordButtonClicked);
            MemberFAQCommand = new Command(MemberFAQClicked);
            MemberTNCCommand = new Command(MemberTNCClicked);
            MemberBenefitCommand = new Command(MemberBenefitClicked);
            NotificationCommand = new Command(NotificationClicked);
            ContactUsCommand = new Command(ContactUsClicked);
        }

        /// <summary>
        /// Reads only the cached user in GlobalSettings and makes no service call. With no cached
        /// user, UserName and MemberID keep their earlier values. The finally block resets IsBusy
        /// even if an assignment throws.
        /// </summary>
        public void GetUserInfo()
        {
            try
            {
                IsBusy = true;
                var userInfo = GlobalSettings.UserInfo;
                if (userInfo != null)
                {
                    UserName = userInfo.MemberName;
                    MemberID = userInfo.MemberID;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Constructor

        #region Property

        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        public string ProfileImage
        {
            get { return _profileImage; }
            set { SetProperty(ref _profileImage, value); }
        }

        public string MemberID
        {
            get { return _memberID; }
            set { SetProperty(ref _memberID, value); }
        }

        #endregion Property

        #region Command

        public Command ContactUsCommand { get; set; }
        public Command NotificationCommand { get; set; }
        public Command MemberBenefitCommand { get; set; }
        public Command MemberShipCommand { get; set; }
        public Command EditCommand { get; set; }
        public Command ChangePasswordCommand { get; set; }
        public Command InterestsCommand { get; set; }
        public Command SettingsCommand { get; set; }
        public Command ProfileCommand { get; set; }
        public Command MemberFAQCommand { get; set; }
        public Command MemberTNCCommand { get; set; }
        /// <summary>
        /// Each read of LogoutCommand builds a new Command, so every binding that reads it gets its
        /// own instance.
        /// </summary>
        public ICommand LogoutCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await Logout();
                });
            }
        }

        #endregion Command

        #region Method

        /// <summary>
        /// Signs out through the service first, then clears the cached user and the remember-me
        /// flag. The absolute URI replaces the signed-in pages with the sign-in page, as at the
        /// start, so back does not return to them.
        /// </summary>
        public async Task Logout()
        {
            await AuthenticationService.Logout();
            GlobalSettings.UserInfo = null;
            GlobalSettings.RememberMe = false;
            await NavigationService.NavigateAsync("app:///NavigationPage/LoginPage");
        }

        private async void EditButtonClicked(object obj)
        {
            // Opens the same page as ProfileCommand, but without the row highlight.
            await NavigationService.NavigateAsync("MyProfilePage");
        }

        private async void ChangePasswordButtonClicked(object obj)
        {
            // UpdateSelectedItemColor is async void and not awaited, so navigation starts while
            // the highlight is still showing.
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("ChangePasswordPage");
        }

        private async void MemberButtonClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            NavigationParameters navParams = new NavigationParameters();
            // MemberCardDetailPage receives IsLoadFirstCard set to true.
            navParams.Add("IsLoadFirstCard", true);
            await NavigationService.NavigateAsync("MemberCardDetailPage", navParams);
        }

        private void InterestsButtonClicked(object obj)
        {
            // Only the highlight runs, and this row opens no page.
            UpdateSelectedItemColor(obj);
        }

        private async void SettingsButtonClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("SettingsPage");
        }

        private async void ProfileButtonClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("MyProfilePage");
        }

        private async void MemberFAQClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("MemberFAQ");
        }

        private async void MemberTNCClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("MemberTNC");
        }

        private async void MemberBenefitClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("OnBoardingGradientPage");
        }

        private async void NotificationClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("NotificationsPage");
        }

        private async void ContactUsClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
            await NavigationService.NavigateAsync("ContactProfilePage");
        }

        /// <summary>
        /// The parameter must be the tapped Grid. The row takes the Gray-100 resource color for 100
        /// ms and then Gray-White, so it always ends on Gray-White whatever its earlier background
        /// was.
        /// </summary>
        private async void UpdateSelectedItemColor(object obj)
        {
            var grid = obj as Grid;
            // Update Selected Item UI Color
            Application.Current.Resources.TryGetValue("Gray-100", out var grayColor);
            // The cast needs the resource to exist and to hold a Color; otherwise the unboxing
            // throws.
            grid.BackgroundColor = (Color)grayColor;

            await Task.Delay(100);

            Application.Current.Resources.TryGetValue("Gray-White", out var whiteColor);
            grid.BackgroundColor = (Color)whiteColor;
        }

        #endregion Method
    }
}
