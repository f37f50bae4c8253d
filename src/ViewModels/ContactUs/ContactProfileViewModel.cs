/*
 * Exposes three commands, each handing one fixed URI to Device.OpenUri so the platform opens the
 * app registered for that scheme: a mailto address, a map web page and a tel number. OnNavigatedTo
 * is overridden empty and does not call the base, so no navigation parameter is read.
 */
using Elvirix.Constants;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using Xamarin.Forms;

namespace Elvirix.ViewModels.ContactUs
{
    public class ContactProfileViewModel : BaseViewModel
    {
        public ContactProfileViewModel(INavigationService navigationService, Services.Interfaces.IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
            // Each command is built once and takes no state from the view; the parameter passed to
            // its handler is ignored.
            EmailCommand = new Xamarin.Forms.Command(EmailClicked);
            WazeCommand = new Xamarin.Forms.Command(WazeClicked);
            PhoneCommand = new Xamarin.Forms.Command(PhoneClicked);

        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {

        }

        public Xamarin.Forms.Command EmailCommand { get; set; }
        public Xamarin.Forms.Command WazeCommand { get; set; }
        public Xamarin.Forms.Command PhoneCommand { get; set; }
        void EmailClicked(object obj)
        {
            Device.OpenUri(new Uri(string.Format("mailto:{0}", "contact@shop.example")));
        }
        void WazeClicked(object obj)
        {
            Device.OpenUri(new Uri("https://www.google.com/maps/place/Sample+Street,+00000+Sample+Town/@0.0000000,0.000000,15z"));
        }
        void PhoneClicked(object obj)
        {
            Device.OpenUri(new Uri(string.Format("tel:{0}", "+60000000000")));
        }
    }
}
