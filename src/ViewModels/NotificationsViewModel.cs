/*
 * Fetches the archived notifications when the view calls GetNotifications and exposes them as
 * Notifications for a list. IsBusy brackets the request and is cleared in the finally, so an
 * exception still clears it on its way to the caller.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Inbox: the archived notifications.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NotificationsViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private ObservableCollection<NotificationItem> _notifications;

        public NotificationsViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            ItemSelectedCommand = new Command(ItemSelected);
        }

        public ObservableCollection<NotificationItem> Notifications
        {
            get { return _notifications; }
            set { SetProperty(ref _notifications, value); }
        }

        public Command ItemSelectedCommand { get; set; }

        public async Task GetNotifications()
        {
            try
            {
                IsBusy = true;
                var response = await _elvirixService.GetArchivedNotifications();
                // A null reply, or one with no data list, keeps the earlier Notifications; an
                // empty list replaces them with an empty collection.
                if (response?.data != null)
                {
                    Notifications = new ObservableCollection<NotificationItem>(response.data);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void ItemSelected(object selectedItem)
        {

        }
    }
}
