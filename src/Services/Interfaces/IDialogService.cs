/*
 * An awaitable alert with a title and one button, and a toast whose duration defaults to 5000.
 */
using System.Threading.Tasks;

namespace Elvirix.Services.Interfaces
{
    public interface IDialogService
    {
        Task ShowAlertAsync(string message, string title, string buttonLabel);
        void ShowToast(string message, int duration = 5000);
    }
}
