/*
 * Shows one loyalty card, reached in one of two ways. If the "IsLoadFirstCard" parameter is true,
 * it fetches the member's cards and binds the first; otherwise it binds a CardData passed under
 * "CardInfo". Binding builds the carousel items and sets CardInfo on the main thread, then waits
 * for the card-details request to fill CardPinEnc. CardInfo is the state the history, voucher,
 * PIN-change and stamp commands read, and they do nothing until it is set; the program and
 * redemption-PIN commands navigate regardless. Loading runs inside Task.Run, so bound properties
 * are posted back through Device.BeginInvokeOnMainThread.
 */
using Elvirix.Constants;
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace Elvirix.ViewModels.Navigation
{
    public class MemberCardDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies both the member's card list and the per-card details that carry the encrypted
        /// PIN.
        /// </summary>
        private IElvirixService _elvirixService;
        private readonly IDialogService _dialogService;
        private string _userName;
        /// <summary>
        /// Backs CardPinEnc: the encrypted PIN as received, passed on unchanged to
        /// RedemptionPinPage.
        /// </summary>
        private string _pinEnc;
        private ObservableCollection<BaseCardItemModel> _cards;
        private CardData _cardInfo;
        public MemberCardDetailViewModel(IDialogService dialogService, Prism.Navigation.INavigationService navigationService, IAuthenticationService authenticationService,
            IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _dialogService = dialogService;
            _elvirixService = elvirixService;
            MyStampsCommand = new Command(MyStampsClicked);
            
        }
        /// <summary>
        /// Copies the member name from GlobalSettings.UserInfo into UserName; when UserInfo is
        /// null, UserName keeps its earlier value. IsBusy is cleared in finally even if reading the
        /// settings throws.
        /// </summary>
        public void GetUserInfo()
        {
            try
            {

                IsBusy = true;
                var userInfo = GlobalSettings.UserInfo;
                if (userInfo != null)
                {
                    UserName = userInfo.MemberName;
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
        public string UserName {
            get
            {
                return _userName;
            }
            set
            {
                SetProperty(ref _userName, value);
            }
        }

        public override async void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The first-card path is taken only when the flag is present and true; any other case
            // falls through to the "CardInfo" branch.
            if (parameters["IsLoadFirstCard"] != null && (bool)parameters["IsLoadFirstCard"])
            {
                IsBusy = true;
                // The card load runs on a worker thread, and IsBusy stays true until it finishes or
                // fails.
                try
                {
                    await Task.Run(async () => {
                        await LoadFirstCard();
                    });
                }
                catch (Exception)
                {

                }

                IsBusy = false;
            } 
            else
            {
                // A "CardInfo" value that is not a CardData becomes null through the as cast, and
                // the page then stays empty.
                if (parameters != null && parameters["CardInfo"] != null)
                {
                    var cardData = parameters["CardInfo"] as CardData;
                    if (cardData != null)
                    {
                        // Off the UI thread, as BindCardData waits for the card details. A failed
                        // request leaves the page as far as it got.
                        try
                        {
                            await Task.Run(() => BindCardData(cardData));
                        }
                        catch (Exception)
                        {

                        }
                    }
                    
                }
            }  
        }

        /// <summary>
        /// Builds two carousel items from the card: the card face, with its image and an expiry
        /// string from ElvirixHelpers.GetExpiryDate, and a QR code item keyed by the card number.
        /// </summary>
        private void BindCardData(CardData cardData)
        {
            // Only the encrypted PIN is taken from this call. Reading Result at the end blocks
            // until the request completes, so this runs off the UI thread and hands the bound
            // properties to it.
            var myCardDetails = _elvirixService.GetMyCardDetails(cardData.CardNumber);

            List<BaseCardItemModel> cardDetails = new List<BaseCardItemModel>() {
                new CardDetailTemplateModel()
                {
                    CardNumber = cardData.CardNumber,
                    CardImage = cardData.CardImage,
                    ExpiryDate = ElvirixHelpers.GetExpiryDate(cardData.CardExpiry)
                },
                new QrCodeTemplateModel()
                {
                    CardNumber = cardData.CardNumber
                }
            };
            // Cards and CardInfo are posted before the PIN is awaited, so the card shows and the
            // card-bound commands work while the PIN is still pending, or if its request fails.
            Device.BeginInvokeOnMainThread(() =>
            {
                Cards = new ObservableCollection<BaseCardItemModel>(cardDetails);
                CardInfo = cardData;
            });
            // A faulted request makes Result throw an AggregateException here, so CardPinEnc stays
            // unset and the exception reaches the catch in OnNavigatedTo.
            var cardPinEnc = myCardDetails.Result.Card.CardPinEnc;
            Device.BeginInvokeOnMainThread(() => CardPinEnc = cardPinEnc);
        }
        /// <summary>
        /// Fetches all the member's cards and sets CardImage from each one's logo, then binds only
        /// the first. A null or unsuccessful response, or one with HasCard false, binds nothing and
        /// leaves the page empty.
        /// </summary>
        private async Task LoadFirstCard()
        {
           var response = await _elvirixService.GetMyCards();
            if (response != null && response.IsSuccess && response.HasCard)
            {
                var cardData = response.Card.Mycard.CardData;
                foreach (var item in cardData)
                {
                    item.CardImage = ElvirixHelpers.GetImageSource(item.CardLogo);
                }
                var firstCard = cardData.FirstOrDefault();
                BindCardData(firstCard);
            }
           
        }
        /// <summary>
        /// The getter builds a new Command on each read. The command navigates whether or not the
        /// PIN has arrived, passing the current CardPinEnc, which is null until BindCardData sets
        /// it.
        /// </summary>
        public ICommand RedemptionPinCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () => await RedemptionPin());
            }
        }
        private async Task RedemptionPin()
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("RedemptionPin", CardPinEnc );
            await NavigationService.NavigateAsync("RedemptionPinPage", parameters);

        }
        public string CardPinEnc
        {
            get
            {
                return _pinEnc;
            }
            set
            {
                SetProperty(ref _pinEnc, value);
            }
        }

        /// <summary>
        /// Passes the whole CardData under "Card", while the voucher, PIN-change and stamp commands
        /// pass only the card number.
        /// </summary>
        public ICommand ViewHistoryCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () => await ViewHistory());
            }
        }
        private async Task ViewHistory()
        {
            if (CardInfo != null)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Card", CardInfo);
                await NavigationService.NavigateAsync("TransactionHistoryPage", parameters);
            }
        }
        
        /// <summary>
        /// Needs no card and always navigates; it is typed Command here, while its siblings are
        /// exposed as ICommand.
        /// </summary>
        public Command ViewProgramCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () => await ViewProgram());
            }
        }
        private async Task ViewProgram()
        {
            await NavigationService.NavigateAsync("LoyaltyProgramPage");
        }

        public ICommand ViewVoucherCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () => await ViewVoucher());
            }
        }
        private async Task ViewVoucher()
        {
            if (CardInfo != null)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("CardNumber", CardInfo.CardNumber);
                await NavigationService.NavigateAsync("VoucherPage", parameters);
            }
        }

        /// <summary>
        /// Unlike the other navigations, this call passes Prism's useModalNavigation as false and
        /// animated as true explicitly.
        /// </summary>
        public ICommand ChangeCardPinCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () => await ChangeCardPin());
            }
        }
        private async Task ChangeCardPin()
        {
            if (CardInfo != null)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("CardNumber", CardInfo.CardNumber);
                await NavigationService.NavigateAsync("ChangePINPage", parameters, false, true);
            }
        }
        public Command MyStampsCommand { get; set; }
        /// <summary>
        /// Unlike the property-built commands, this command is created once in the constructor. Like
        /// them, it does nothing until a card is bound.
        /// </summary>
        async void MyStampsClicked(object obj)
        {
            if (CardInfo != null)
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("CardNumber", CardInfo.CardNumber);
                await NavigationService.NavigateAsync("StampPage", parameters);
            }
        }

        /// <summary>
        /// Builds the same items as BindCardData plus a RedemptionPinTemplateModel. It makes no
        /// service call and sets Cards and CardInfo directly on the calling thread, without
        /// marshalling to the main thread.
        /// </summary>
        private void GenerateCards(CardData cardData)
        {
            IsBusy = true;

                List<BaseCardItemModel> cardDetails = new List<BaseCardItemModel>() {
                    new CardDetailTemplateModel()
                    {
                        CardNumber = cardData.CardNumber,
                        CardImage = cardData.CardImage,
                        ExpiryDate = ElvirixHelpers.GetExpiryDate(cardData.CardExpiry)
                    },
                    new QrCodeTemplateModel()
                    {
                        CardNumber = cardData.CardNumber
                    },
                    new RedemptionPinTemplateModel()
                    {
                        CardNumber = cardData.CardNumber
                    }
                };
                Cards = new ObservableCollection<BaseCardItemModel>(cardDetails);
                CardInfo = cardData;
            IsBusy = false;
            
        }

        /// <summary>
        /// Replaced as a whole rather than changed in place, so the view picks up a new card set
        /// through SetProperty's change notification.
        /// </summary>
        public ObservableCollection<BaseCardItemModel> Cards
        {
            get
            {
                return _cards;
            }
            set
            {
                SetProperty(ref _cards, value);
            }
        }
        /// <summary>
        /// Gate for the card-bound commands: while it is null, tapping them does nothing.
        /// </summary>
        public CardData CardInfo
        {
            get
            {
                return _cardInfo;
            }
            set
            {
                SetProperty(ref _cardInfo, value);
            }
        }
    }
}
