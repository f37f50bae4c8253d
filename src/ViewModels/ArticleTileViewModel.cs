/*
 * Drives the home tab on top of PromotionPageViewModel's slider. LoadData fills Sliders from the
 * news category instead of promotions, and also loads up to 20 posts of the post category into
 * PostCategories. GetFirstCard runs separately from LoadData: it sets the two visibility flags
 * from the sign-in state and, for a member, fetches the cards and then the vouchers of the first
 * card. The commands open the member info, voucher and login pages, the article list of the post
 * category, or the shop's social pages outside the app.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.Models.Posts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Home tab: the member's first card with its points and vouchers (or a sign-in tile for
    /// guests), the article slider, the post categories and the shop's social pages.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ArticleTileViewModel : PromotionPageViewModel
    {
        /// <summary>
        /// Set by GetFirstCard; MyVoucherClicked reads its CardNumber.
        /// </summary>
        private CardData _myFirstCard;
        private int _voucherCount;
        /// <summary>
        /// Two flags so the view can bind the card tile and the sign-in tile each to a plain true;
        /// GetFirstCard always sets them as opposites.
        /// </summary>
        private bool _memberAuthenticated;
        private bool _memberNotAuthenticated;
        /// <summary>
        /// Holds posts, not categories: the posts of the category GetCategoryId finds for the
        /// Postcategory slug, filled by LoadData.
        /// </summary>
        private ObservableCollection<Post> _postCategories;

        #region Constructor

        public ArticleTileViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService, elvirixService)
        {
            MemberInfoCommand = new Command(async () => await NavigationService.NavigateAsync("MemberInfoPage"));
            MyVoucherCommand = new Command(MyVoucherClicked);
            SignInCommand = new Command(SignInClicked);
            // GetCategoryId is called each time the command runs, not once in the constructor.
            ViewPostCategoriesCommand = new Command(async () => await GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Postcategory)));
            // Device.OpenUri hands the address to the platform, which opens it in the app or
            // browser registered for it.
            FacebookCommand = new Command(() => Device.OpenUri(new Uri("https://www.facebook.com/shop.example")));
            InstagramCommand = new Command(() => Device.OpenUri(new Uri("https://www.instagram.com/shop.example")));
            YoutubeCommand = new Command(() => Device.OpenUri(new Uri("https://www.youtube.com/shop.example")));
        }

        #endregion Constructor

        #region Property

        public CardData MyFirstCard
        {
            get { return _myFirstCard; }
            set { SetProperty(ref _myFirstCard, value); }
        }

        public int VoucherCount
        {
            get { return _voucherCount; }
            set { SetProperty(ref _voucherCount, value); }
        }

        public bool MemberAuthenticated
        {
            get { return _memberAuthenticated; }
            set { SetProperty(ref _memberAuthenticated, value); }
        }

        public bool MemberNotAuthenticated
        {
            get { return _memberNotAuthenticated; }
            set { SetProperty(ref _memberNotAuthenticated, value); }
        }

        public ObservableCollection<Post> PostCategories
        {
            get { return _postCategories; }
            set { SetProperty(ref _postCategories, value); }
        }

        #endregion Property

        #region Command

        public Command MemberInfoCommand { get; set; }
        public Command MyVoucherCommand { get; set; }
        public Command SignInCommand { get; set; }
        public Command ViewPostCategoriesCommand { get; set; }
        public Command FacebookCommand { get; set; }
        public Command InstagramCommand { get; set; }
        public Command YoutubeCommand { get; set; }

        #endregion Command

        #region Method

        /// <summary>
        /// Loads the slider posts and the post categories in the background.
        /// </summary>
        public override void LoadData()
        {
            // Task.Run returns at once, so LoadData never blocks its caller. Inside, the awaits
            // run in order (sliders first, then post categories), and IsBusy stays true across
            // both.
            Task.Run(async () =>
            {
                IsBusy = true;
                // Fills the inherited Sliders with news posts, where the base LoadData would use
                // the promotion slug.
                await LoadSliders(GlobalSettings.Slug.News);
                // Same call that LoadSliders makes, here with the Postcategory slug and a page
                // size of 20.
                var postCategories = await _elvirixService.GetAllPostsByCategory(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Postcategory), 20);
                // A null reply leaves the earlier PostCategories in place.
                if (postCategories != null)
                {
                    // A new collection replaces the old one, so bindings see one property change
                    // instead of item-by-item changes.
                    PostCategories = new ObservableCollection<Post>(postCategories);
                }
                IsBusy = false;
            });
        }

        /// <summary>
        /// A guest sees the sign-in tile; a member sees the first card and its voucher count.
        /// </summary>
        public async Task GetFirstCard()
        {
            // Read fresh on every call, so calling this again after sign-in or sign-out updates
            // the tiles.
            MemberAuthenticated = AuthenticationService.IsAuthenticated;
            MemberNotAuthenticated = !MemberAuthenticated;
            if (!MemberAuthenticated)
            {
                // Guests skip both service calls, and MyFirstCard and VoucherCount keep whatever
                // they held before.
                return;
            }
            var response = await _elvirixService.GetMyCards();
            // All three checks must pass; otherwise the earlier card and voucher count are kept.
            if (response != null && response.IsSuccess && response.HasCard)
            {
                // Only the first card in the list is shown, even when the member has more.
                var card = response.Card.Mycard.CardData.First();
                // CardImage is derived from CardLogo before the card is published, so the tile
                // gets the card and its image together.
                card.CardImage = ElvirixHelpers.GetImageSource(card.CardLogo);
                MyFirstCard = card;
                // Vouchers are asked for only after the card is set, because they are looked up by
                // its CardNumber.
                var vouchers = await _elvirixService.GetVouchers(card.CardNumber);
                // Example: a reply with HasData and 3 rewards gives 3, while a null reply or
                // HasData false gives 0.
                VoucherCount = vouchers != null && vouchers.HasData ? vouchers.Rewards.Count() : 0;
            }
        }

        private async void MyVoucherClicked(object obj)
        {
            NavigationParameters parameters = new NavigationParameters();
            // Passes the card shown on the tile, so the voucher page opens on the same card the
            // count came from.
            parameters.Add("CardNumber", MyFirstCard.CardNumber);
            await NavigationService.NavigateAsync("VoucherPage", parameters);
        }

        private async void SignInClicked(object obj)
        {
            NavigationParameters parameters = new NavigationParameters();
            // Same parameter NavigationViewModel sends when a guest opens the Profile tab.
            parameters.Add("NavigatedFromInternal", true);
            await NavigationService.NavigateAsync("LoginPage", parameters);
        }

        /// <summary>
        /// The "promotion" category has its own page.
        /// </summary>
        public async Task GotoPromotionPage()
        {
            await NavigationService.NavigateAsync("PromotionPage");
        }

        public async Task GotoStoreLocationPage()
        {
            await NavigationService.NavigateAsync("StoreLocationPage");
        }

        #endregion Method
    }
}
