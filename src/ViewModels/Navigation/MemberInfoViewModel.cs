/*
 * Backs the member profile page. GetUserInfo copies the member's name, member ID and mobile number
 * from GlobalSettings.UserInfo. LoadMyCards fetches the member's cards, turns each logo into an
 * image source and exposes the list as MyCards. Tapping a row in the Syncfusion list runs
 * ViewCardDetailCommand, which forwards the tapped CardData under "CardInfo" to
 * MemberCardDetailPage, where MemberCardDetailViewModel binds it.
 */
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Elvirix.ViewModels.Navigation
{
    public class MemberInfoViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;

        private ObservableCollection<CardData> _myCards;

        private string _userName;

        private string _profileImage;

        private string _memberID;

        private string _mobileNo;

        public MemberInfoViewModel(Prism.Navigation.INavigationService navigationService, IAuthenticationService authenticationService,
            IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            ViewCardDetailCommand = new Xamarin.Forms.Command(ViewCardClicked);
            // ProfileImage starts as a bundled icon name, and nothing in this class changes it.
            _profileImage = "IconProfile.png";
        }
        /// <summary>
        /// Runs synchronously, because nothing in it is awaited. When UserInfo is null, the three
        /// fields keep their previous values.
        /// </summary>
        public async Task GetUserInfo()
        {
            IsBusy = true;
            var userInfo = GlobalSettings.UserInfo;
            if (userInfo != null)
            {
                Username = userInfo.MemberName;
                MemberID = userInfo.MemberID;
                MobileNo = userInfo.MobileNo;
            }
            IsBusy = false;
           
        }
        public async Task LoadMyCards()
        {
            try
            {
                IsBusy = true;
                // If the response is null or unsuccessful, or has no card, MyCards keeps its
                // previous collection. Exceptions are swallowed, and finally clears IsBusy in
                // every case.
                var myCardsResponse = await _elvirixService.GetMyCards();
                if (myCardsResponse != null && myCardsResponse.IsSuccess && myCardsResponse.HasCard)
                {
                    var cardData = myCardsResponse.Card.Mycard.CardData;
                    foreach (var card in cardData)
                    {
                        // Sets the image on each item before the list is wrapped, so the view sees
                        // every item with its image already in place.
                        card.CardImage = ElvirixHelpers.GetImageSource(card.CardLogo);
                    }
                    MyCards = new ObservableCollection<CardData>(cardData);
                    IsBusy = false;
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

        public Command ViewCardDetailCommand { get; set; }
        async void ViewCardClicked(object obj)
        {
            // The command parameter is expected to be Syncfusion's ItemTappedEventArgs, and its
            // ItemData is the tapped row's CardData.
            var args = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("CardInfo", (CardData)args.ItemData);
            await NavigationService.NavigateAsync("MemberCardDetailPage", parameters);
        }

        /// <summary>
        /// Replaced as a whole on each successful load, never changed in place.
        /// </summary>
        public ObservableCollection<CardData> MyCards
        {
            get
            {
                return _myCards;
            }
            set
            {
                SetProperty(ref _myCards, value);
            }
        }

        public string Username
        {
            get
            {
                return _userName;
            }
            set
            {
                SetProperty(ref _userName, value);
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

        public string MemberID
        {
            get
            {
                return _memberID;
            }
            set
            {
                SetProperty(ref _memberID, value);
            }
        }

        public string MobileNo
        {
            get
            {
                return _mobileNo;
            }
            set
            {
                SetProperty(ref _mobileNo, value);
            }
        }


    }
}
