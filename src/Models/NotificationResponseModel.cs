/*
 * Replies of the notification calls. AddOrUpdateDeviceSubscription returns only a status and a
 * message, while GetArchivedNotifications adds a data list of items, each with a title, a message
 * and a starttime string.
 */
using System.Collections.Generic;

namespace Elvirix.Models
{
    public class BaseNotificationResponseModel
    {
        public bool status { get; set; }
        public string message { get; set; }
    }

    public class NotificationResponseModel : BaseNotificationResponseModel
    {
        public List<NotificationItem> data { get; set; }
    }

    public class NotificationItem
    {
        public string title { get; set; }
        public string message { get; set; }
        public string starttime { get; set; }
    }
}
