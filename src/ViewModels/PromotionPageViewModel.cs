/*
 * Base for the slider pages. LoadSliders fetches up to 20 posts of the category found from a slug
 * into Sliders, and LoadData does this for the promotion slug on a background task. CurrentIndex
 * picks the slide that GotoSlideDetailPage opens on SliderDetailPage. LoadCategories fills
 * GlobalSettings.WpCategories, which BaseViewModel.GotoArticlesListPage uses to name a category.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Elvirix.Helpers;
using Elvirix.Models.Posts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Slider of the promotion posts; a tapped slide opens its article.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class PromotionPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Protected because ArticleTileViewModel calls it directly for its post categories.
        /// </summary>
        protected readonly IElvirixService _elvirixService;
        private ObservableCollection<Post> _sliders;
        private int _currentIndex;

        #region Constructor

        public PromotionPageViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
        }

        #endregion Constructor

        #region Property

        public ObservableCollection<Post> Sliders
        {
            get { return _sliders; }
            set { SetProperty(ref _sliders, value); }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { SetProperty(ref _currentIndex, value); }
        }

        #endregion Property

        #region Method

        public async Task LoadCategories()
        {
            var categories = await _elvirixService.GetAllCategories();
            // A null reply keeps the previous WpCategories; ToList stores a list, so the sequence
            // is enumerated once here.
            if (categories != null)
            {
                GlobalSettings.WpCategories = categories.ToList();
            }
        }

        /// <summary>
        /// Runs in the background and returns immediately.
        /// </summary>
        public virtual void LoadData()
        {
            // ArticleTileViewModel overrides this to load news and post categories instead; here
            // IsBusy is reset only once the slider load finishes.
            Task.Run(async () =>
            {
                IsBusy = true;
                await LoadSliders(GlobalSettings.Slug.Promotion);
                IsBusy = false;
            });
        }

        protected async Task LoadSliders(string slug)
        {
            var posts = await _elvirixService.GetAllPostsByCategory(ElvirixHelpers.GetCategoryId(slug), 20);
            if (posts != null)
            {
                Sliders = new ObservableCollection<Post>(posts);
            }
        }

        public async Task GotoSlideDetailPage()
        {
            NavigationParameters parameters = new NavigationParameters();
            // CurrentIndex must be within Sliders; with three slides, index 2 opens the third
            // post's link.
            parameters.Add("ArticleUrl", Sliders[CurrentIndex].link);
            await NavigationService.NavigateAsync("SliderDetailPage", parameters);
        }

        #endregion Method
    }
}
