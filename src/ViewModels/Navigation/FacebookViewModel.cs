/*
 * Exposes two commands that pass a WhatsApp send URI and a tel URI to Device.OpenUri, which leaves
 * the platform to choose the app that opens each one.
 */
using System;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels.Navigation
{
    public class FacebookViewModel : BaseViewModel
    {
        public FacebookViewModel(INavigationService navigationService, 
            IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
            WhatsAppCommand = new Command(WhatsAppClicked);
            PhoneCallCommand = new Command(PhoneCallClicked);
        }

        public Command WhatsAppCommand { get; set; }
        public Command PhoneCallCommand { get; set; }



        private void WhatsAppClicked(object obj)
        {
            Device.OpenUri(new Uri("whatsapp://send/?phone=60100000000"));
        }
        
        private void PhoneCallClicked(object obj)
        {
            // The interpolation inserts a literal, so the URI text is fixed at build time.
            // Changing the number means editing this string.
            Device.OpenUri(new Uri($"tel:{"0100000000"}"));
        }
        
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            
        }
    }
}
