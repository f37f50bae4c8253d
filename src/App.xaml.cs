/*
 * Picks the first screen and wires up the dependency container for the app. Prism calls
 * RegisterTypes before OnInitialized, so every service and page registered there can already be
 * resolved when the start-up route is chosen. The four services are registered as singletons, so
 * each view model that asks for one gets the same shared instance. Each page is registered under
 * its class name, and that name is what the navigation URIs use as a path segment. The static
 * layoutWidth is shared state that any page can read.
 */
using Elvirix.Services;
using Elvirix.Services.Interfaces;
using Elvirix.ViewModels;
using Elvirix.ViewModels.ContactUs;
using Elvirix.ViewModels.Navigation;
using Elvirix.ViewModels.Onboarding;
using Elvirix.Views;
using Elvirix.Views.ContactUs;
using Elvirix.Views.Forms;
using Elvirix.Views.Navigation;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Unity;
using Xamarin.Forms;

namespace Elvirix
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Width that MemberCardDetailPage requests each time it appears.
        /// </summary>
        public static double layoutWidth;

        /// <summary>
        /// Prism runs this once the container is built. The XAML resources must be loaded before
        /// the first page is created.
        /// </summary>
        protected override async void OnInitialized()
        {
            InitializeComponent();

            // The && short-circuits, so the authentication service is resolved only when
            // RememberMe is saved as true. Both conditions must hold to skip the login screen.
            if (GlobalSettings.RememberMe && Container.Resolve<IAuthenticationService>().IsAuthenticated)
            {
                // Each segment is a registered page name. This builds the stack MenuPage, then a
                // NavigationPage inside it, then BottomNavigationPage as that NavigationPage's
                // root.
                await NavigationService.NavigateAsync("MenuPage/NavigationPage/BottomNavigationPage");
            }
            else
            {
                // The login page is the root of a NavigationPage, so pages opened from it are
                // pushed onto that navigation stack.
                await NavigationService.NavigateAsync("NavigationPage/LoginPage");
            }
        }

        /// <summary>
        /// The one-type form registers a page with no view model bound here. The two-type form also
        /// binds that view model to the page. The key used in navigation URIs is the page's class
        /// name.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // One instance per container, shared by every consumer. The container resolves any
            // constructor dependencies that these services have on one another.
            containerRegistry.RegisterSingleton<IRequestService, RequestService>();
            containerRegistry.RegisterSingleton<IElvirixService, ElvirixService>();
            containerRegistry.RegisterSingleton<IAuthenticationService, AuthenticationService>();
            containerRegistry.RegisterSingleton<IDialogService, DialogService>();

            // Required because the start-up URIs in OnInitialized use the "NavigationPage"
            // segment.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MenuPage>();
            containerRegistry.RegisterForNavigation<BottomNavigationPage, NavigationViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<SignUpPage, SignUpPageViewModel>();
            containerRegistry.RegisterForNavigation<RetrievePasswordPage, RetrievePasswordViewModel>();
            containerRegistry.RegisterForNavigation<ICLoginPage, ICLoginViewModel>();
            containerRegistry.RegisterForNavigation<RetrieveEmailPage, RetrieveEmailViewModel>();
            containerRegistry.RegisterForNavigation<MyProfilePage, MyProfileViewModel>();
            containerRegistry.RegisterForNavigation<ChangePasswordPage, ChangePasswordViewModel>();
            containerRegistry.RegisterForNavigation<MemberCardDetailPage, MemberCardDetailViewModel>();
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsViewModel>();
            containerRegistry.RegisterForNavigation<MemberFAQ, MemberFAQViewModel>();
            containerRegistry.RegisterForNavigation<MemberTNC, MemberTNCViewModel>();
            containerRegistry.RegisterForNavigation<OnBoardingGradientPage, OnBoardingGradientViewModel>();
            containerRegistry.RegisterForNavigation<NotificationsPage, NotificationsViewModel>();
            containerRegistry.RegisterForNavigation<ContactProfilePage, ContactProfileViewModel>();
            containerRegistry.RegisterForNavigation<StoreLocationPage, StoreLocationViewModel>();
            containerRegistry.RegisterForNavigation<ArticleListPage, ArticleListViewModel>();
            containerRegistry.RegisterForNavigation<ArticleDetailPage, ArticleDetailViewModel>();
            containerRegistry.RegisterForNavigation<SliderDetailPage, SliderDetailViewModel>();
            containerRegistry.RegisterForNavigation<PromotionPage, PromotionPageViewModel>();
            containerRegistry.RegisterForNavigation<MemberInfoPage, MemberInfoViewModel>();
            containerRegistry.RegisterForNavigation<RedemptionPinPage, RedemptionPinViewModel>();
            containerRegistry.RegisterForNavigation<TransactionHistoryPage, TransactionHistoryViewModel>();
            containerRegistry.RegisterForNavigation<LoyaltyProgramPage>();
            containerRegistry.RegisterForNavigation<VoucherPage, VoucherViewModel>();
            containerRegistry.RegisterForNavigation<ChangePINPage, ChangePINViewModel>();
            containerRegistry.RegisterForNavigation<StampPage, StampViewModel>();
            containerRegistry.RegisterForNavigation<VoucherBarPage, VoucherBarViewModel>();

            // The tabs of BottomNavigationPage are created by its XAML, not by navigation.
            ViewModelLocationProvider.Register<ArticleTilePage, ArticleTileViewModel>();
            ViewModelLocationProvider.Register<Membership, MembershipViewModel>();
        }
    }
}
