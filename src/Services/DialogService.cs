using Acr.UserDialogs;
using Elvirix.Services.Interfaces;
using System.Drawing;
using System.Threading.Tasks;

namespace Elvirix.Services
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Displays an alert popup with the specified message and title
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        /// <param name="buttonLabel">Button label.</param>
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        /// <summary>
        /// The duration is in milliseconds, so the default of 5000 shows the toast for five
        /// seconds.
        /// </summary>
        public void ShowToast(string message, int duration = 5000)
        {
            var toastConfig = new ToastConfig(message);
            toastConfig.SetDuration(duration);
            toastConfig.SetMessageTextColor(System.Drawing.Color.White);
            // The three-argument FromArgb gives full alpha, so the dark background is opaque
            // behind the white text.
            toastConfig.SetBackgroundColor(Color.FromArgb(33, 44, 55));
            UserDialogs.Instance.Toast(toastConfig);

        }
    }
}
