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
    /// Inbox: the archived notifications; a tapped one is shown in full.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NotificationsViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private ObservableCollection<NotificationItem> _notifications;

        public NotificationsViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService, IDialogService dialogService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _dialogService = dialogService;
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

        private async void ItemSelected(object obj)
        {
            var notification = (NotificationItem)obj;
            await _dialogService.ShowAlertAsync(notification.message, notification.title, "Ok");
        }
    }
}
