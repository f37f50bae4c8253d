/*
 * Runs the profile page. Each arrival fetches the profile again and binds its Member, and
 * SaveCommand sends that same Member object back, with whatever the page changed in it. Success
 * shows a confirmation and returns to the previous page; failure shows an alert and stays, so the
 * member can correct the data and retry.
 */
using System;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// The member's own profile: loaded from the server on arrival and saved back with
    /// UpdateProfile. The birth date is sent only when Member.EnableUpdateBirthDate is set.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class MyProfileViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private Member _member;

        public MyProfileViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService,
            IElvirixService elvirixService,
            IDialogService dialogService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
            SaveCommand = new Command(SaveClicked);
        }

        #region Property

        public Member Member
        {
            get { return _member; }
            set { SetProperty(ref _member, value); }
        }

        public Command SaveCommand { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// async void because OnNavigatedTo returns void and isn't awaited by its caller; the
        /// finally still clears IsBusy when the fetch ends or throws.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            try
            {
                IsBusy = true;
                var profile = await _elvirixService.GetMyProfile();
                // A null reply, or IsSuccess false, leaves the previous Member bound, which on the
                // first visit is null.
                if (profile != null && profile.IsSuccess)
                {
                    Member = profile.Member;
                }
            }
            catch (Exception)
            {
                //Do Nothing
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void SaveClicked(object obj)
        {
            IsBusy = true;
            var isUpdated = await _elvirixService.UpdateProfile(Member);
            // IsBusy is cleared before either alert is shown.
            IsBusy = false;

            if (isUpdated)
            {
                await _dialogService.ShowAlertAsync("Your Profile Successfully Updated", "Info", "Ok");
                // Runs only after ShowAlertAsync completes, because it is awaited.
                await NavigationService.GoBackAsync();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Invalid Profile", "Info", "Ok");
            }
        }

        #endregion Method
    }
}
