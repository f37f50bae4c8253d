/*
 * Base of the view models. It holds the Prism navigation and authentication services given to the
 * constructor, raises change notifications through BindableBase for IsBusy, Title and PageTitle,
 * and gives each derived view model a GoBackCommand. OnNavigatedFrom and OnNavigatedTo do nothing
 * here; subclasses override them to read navigation parameters.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Elvirix.Services.Interfaces;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    [Preserve(AllMembers = true)]
    public class BaseViewModel : BindableBase, INavigationAware
    {
        private bool _isBusy;
        private string _title;
        private string _pageTitle;

        public BaseViewModel(INavigationService navigationService, IAuthenticationService authenticationService)
        {
            NavigationService = navigationService;
            AuthenticationService = authenticationService;
            // Built once per view model; each execution awaits GoBackAsync on the same
            // NavigationService.
            GoBackCommand = new Command(async () => await NavigationService.GoBackAsync());
        }

        #region Property

        protected INavigationService NavigationService { get; }

        protected IAuthenticationService AuthenticationService { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set { SetProperty(ref _pageTitle, value); }
        }

        public ICommand GoBackCommand { get; }

        #endregion Property

        /// <summary>
        /// Opens the article list of a WordPress category, titled with the category's name.
        /// </summary>
        public async Task GotoArticlesListPage(int? categoryId)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("WpCategoryId", categoryId);
            // The name comes from the list that PromotionPageViewModel.LoadCategories stores in
            // GlobalSettings.WpCategories. If that list is null, or no entry has this id (a null
            // id included), the name passed is null.
            parameters.Add("WpCategoryName", GlobalSettings.WpCategories?.FirstOrDefault(x => x.id == categoryId)?.name);
            await NavigationService.NavigateAsync("ArticleListPage", parameters);
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Virtual and empty, so overrides can call base without side effects.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }
    }
}
