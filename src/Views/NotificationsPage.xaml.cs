/*
 * Code-behind for a page that, after loading its XAML, starts fetching notifications through its
 * view model in the background.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

using Prism.Navigation;
using Elvirix.ViewModels;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class NotificationsPage : ContentPage
    {
        /// <summary>
        /// Casts BindingContext on each read, so a binding context of another type throws here.
        /// </summary>
        public NotificationsViewModel _context { get => (NotificationsViewModel)BindingContext; }

        public NotificationsPage()
        {
            InitializeComponent();

            // Not awaited, so the constructor returns before the notifications finish loading.
            Task.Run(async () => {
                await _context.GetNotifications();
            });
        }       
    }
}
