// Stands in for Acr.UserDialogs: alerts and toasts appear on the phone's screen, one line each on Console.Out.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Completes at once and ignores okText; in Acr.UserDialogs the task completes only when
        /// the user dismisses the alert.
        /// </summary>
        public Task AlertAsync(string message, string title, string okText)
        {
            Console.Out.WriteLine($"[alert] {title}: {message}");
            return Task.CompletedTask;
        }

        public void Toast(ToastConfig config) => Console.Out.WriteLine($"[toast] {config.Message}");
    }

    public class ToastConfig
    {
        public ToastConfig(string message) => Message = message;

        public string Message { get; }
        public int Duration { get; private set; }
        public Color MessageTextColor { get; private set; }
        public Color BackgroundColor { get; private set; }

        public void SetDuration(int millis) => Duration = millis;
        public void SetMessageTextColor(Color color) => MessageTextColor = color;
        public void SetBackgroundColor(Color color) => BackgroundColor = color;
    }
}
