/*
 * Lists the stamp balances of one card. OnNavigatedTo reads the "CardNumber" parameter and starts
 * LoadData on a worker thread without awaiting it, so navigation finishes before the data arrives.
 * LoadData asks the service for that card's details and copies its Stamp2Bal entries into
 * CardStampTransactions. It then sets each entry's StampImage from its Img through
 * ElvirixHelpers.GetImageSource. Failures are swallowed, and IsBusy is cleared in finally.
 */
using Elvirix.Helpers;
using Elvirix.Model;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels.Navigation
{
    /// <summary>
    /// Preserve with AllMembers keeps the Xamarin linker from stripping members that data binding
    /// reaches only by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StampViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private string _profileImage;
        public ObservableCollection<Stamp2bal> _cardStampTransactions;

        public StampViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _profileImage = "profile_icon.png";
            
            ItemSelectedCommand = new Xamarin.Forms.Command(ItemSelected);
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Without a card number, nothing loads and CardStampTransactions stays null.
            if (parameters["CardNumber"] != null)
            {
                Task.Run(async () => {
                    await LoadData(parameters["CardNumber"].ToString());
                });
            }
        }
        private async Task LoadData(string cardNumber)
        {
            try
            {
                IsBusy = true;
                var response = await _elvirixService.GetMyCardDetails(cardNumber);
                // A response that lacks Card or Stamp2Bal leaves the previous list in place.
                if (response != null && response.Card != null && response.Card.Stamp2Bal != null)
                {
                    CardStampTransactions = new ObservableCollection<Stamp2bal>(response.Card.Stamp2Bal);
                    foreach (var stampTransaction in CardStampTransactions)
                    {
                        stampTransaction.StampImage = ElvirixHelpers.GetImageSource(stampTransaction.Img);
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

        public string ProfileImage
        {
            get
            {
                return _profileImage;
            }
            set
            {
                SetProperty(ref _profileImage, value);
            }
        }
        public ObservableCollection<Stamp2bal> CardStampTransactions
        {
            get
            {
                return _cardStampTransactions;
            }
            set
            {
                SetProperty(ref _cardStampTransactions, value);
            }
        }
        public Xamarin.Forms.Command ItemSelectedCommand { get; set; }
        void ItemSelected(object selectedItem)
        {
           
        }
    }
}
