/*
 * Lists the vouchers of one card. OnNavigatedTo starts LoadData on a worker thread with the
 * "CardNumber" parameter and does not await it. LoadData replaces Vouchers with the response's
 * Rewards when HasData is set. Separately, GetFirstCard fetches the member's cards and keeps the
 * first as MyFirstCard, which ItemSelected needs before it can open VoucherBarPage. Both loads set
 * and clear the same IsBusy, so whichever finishes first clears it while the other may still be
 * running.
 */
using Elvirix.Constants;
using Elvirix.Helpers;
using Elvirix.Model;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels.Navigation
{
    /// <summary>
    /// Keeps all members through the Xamarin linker, so the bound properties and commands stay
    /// reachable by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class VoucherViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private string _profileImage;
        public ObservableCollection<VoucherItem> _vouchers;
        /// <summary>
        /// Holds the first card from GetFirstCard. It is the only source of the card number that
        /// ItemSelected sends.
        /// </summary>
        private CardData _myFirstCard;

        public VoucherViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            _profileImage = "profile_icon.png";
            
            ItemSelectedCommand = new Xamarin.Forms.Command(ItemSelected);
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Without a card number, nothing loads and Vouchers stays null.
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
                var response = await _elvirixService.GetVouchers(cardNumber);
                // When HasData is false, the previous Vouchers list stays in place. Because
                // exceptions are swallowed, a failed request looks the same as an empty one.
                if (response != null && response.HasData)
                {
                    Vouchers = new ObservableCollection<VoucherItem>(response.Rewards);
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
        public ObservableCollection<VoucherItem> Vouchers
        {
            get
            {
                return _vouchers;
            }
            set
            {
                SetProperty(ref _vouchers, value);
            }
        }
        public Xamarin.Forms.Command ItemSelectedCommand { get; set; }
        /// <summary>
        /// Tapping any voucher navigates with the first card's number; the tapped item is not read.
        /// MyFirstCard is set only by GetFirstCard; until then a tap does nothing.
        /// </summary>
        async void ItemSelected(object obj)
        {
            if (MyFirstCard == null)
            {
                return;
            }
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("CardNumber", MyFirstCard.CardNumber);
            await NavigationService.NavigateAsync("VoucherBarPage", parameters);
        }

        /// <summary>
        /// Fetches all of the member's cards and converts their logos, but keeps only the first
        /// card. On an unsuccessful response or an exception, MyFirstCard keeps its previous value
        /// and IsBusy is cleared.
        /// </summary>
        public async Task GetFirstCard()
        {
            try
            {
                IsBusy = true;
                var response = await _elvirixService.GetMyCards();
                if (response != null && response.IsSuccess && response.HasCard)
                {
                    var cardData = response.Card.Mycard.CardData;
                    foreach (var item in cardData)
                    {
                        item.CardImage = ElvirixHelpers.GetImageSource(item.CardLogo);
                    }
                    MyFirstCard = cardData.FirstOrDefault();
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
        public CardData MyFirstCard
        {
            get
            {
                return _myFirstCard;
            }
            set
            {
                SetProperty(ref _myFirstCard, value);
            }
        }
    }
}
