/*
 * View model for an about screen: sets the page title and exposes a command that opens a fixed web
 * address in the device's external browser when invoked from the view.
 */
using System;
using System.Windows.Input;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel(
            INavigationService navigationService,
            IAuthenticationService authenticationService)
            : base(navigationService, authenticationService)
        {
            Title = "About";

            OpenWebCommand = new Command(() => Device.OpenUri(new Uri("https://xamarin.com/platform")));
        }

        public ICommand OpenWebCommand { get; }
    }
}
