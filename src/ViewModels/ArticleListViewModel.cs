/*
 * Loads and holds the posts of one category for a list page. OnNavigatedTo takes a category id and
 * name from the navigation parameters, sets the page title, and starts a background fetch of up to
 * 20 posts that replaces Articles when it returns data. GotoArticleDetailPage hands a chosen post
 * to the detail page under the key that ArticleDetailViewModel reads. Separate Article collections
 * and commands back a stories layout, where the bookmark command flips the flag on an Article
 * item.
 */
using System;
using System.Threading.Tasks;
using Elvirix.Models;
using Elvirix.Models.Posts;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels
{
    /// <summary>
    /// Preserve(AllMembers) keeps the linker from stripping members that the XAML bindings reach
    /// only by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ArticleListViewModel : BaseViewModel
    {
        #region Fields        
        private ObservableCollection<Article> featuredStories;
        private ObservableCollection<Article> latestStories;
        private readonly IElvirixService _elvirixService;
        private int _wpCategoryId;
        private ObservableCollection<Post> _articles;
        #endregion

        #region -- Public properties --
        public int WpCategoryId
        {
            get => _wpCategoryId;
            set
            {
                SetProperty(ref _wpCategoryId, value);
            }
        }

        public ObservableCollection<Post> Articles
        {
            get => _articles;
            set
            {
                SetProperty(ref _articles, value);
            }
        }
        #endregion
        public ArticleListViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService)
            :base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            MenuCommand = new Command(MenuClicked);
            BookmarkCommand = new Command(BookmarkButtonClicked);
            FeatureStoriesCommand = new Command(FeatureStoriesClicked);
            ItemSelectedCommand = new Command(ItemSelected);
        }

        #region -- Overrides --
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Both keys must be present; if either is missing, neither the title nor the list is
            // loaded.
            if (parameters["WpCategoryId"] != null && parameters["WpCategoryName"] != null)
            {
                PageTitle = parameters["WpCategoryName"].ToString();
                // The id goes through ToString first, so an int and a numeric string both parse,
                // for example "7" gives 7; a non-numeric value makes int.Parse throw a
                // FormatException.
                WpCategoryId = int.Parse(parameters["WpCategoryId"].ToString());
                // Task.Run lets OnNavigatedTo return at once while the fetch runs, with IsBusy
                // true from its start until the list is assigned.
                Task.Run(async () => {
                    IsBusy = true;
                    await GetArticlesList(WpCategoryId);
                    IsBusy = false;
                }
                );
            }
        }
        #endregion


        private async Task GetArticlesList(int wpCategoryId)
        {
            // The second argument asks the service for at most 20 posts of the category.
            var result = await _elvirixService.GetAllPostsByCategory(wpCategoryId, 20);
            // A null result keeps whatever Articles held before, so an earlier list stays on
            // screen.
            if (result != null)
            {
                // A new collection is assigned instead of filling the old one, so SetProperty
                // raises one change notification for the whole list.
                Articles = new ObservableCollection<Post>(result) ;
            }
        }

        public async Task GotoArticleDetailPage(Post post)
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            // The key "Post" must match the one ArticleDetailViewModel.OnNavigatedTo looks up, or
            // the detail page shows nothing.
            navigationParameters.Add("Post", post);
            await NavigationService.NavigateAsync("ArticleDetailPage", navigationParameters);
        }


        public ObservableCollection<Article> FeaturedStories { get => featuredStories; set
            {
                // Comparison is by reference, so assigning the same collection instance again
                // raises no notification.
                if (featuredStories == value) return;
                featuredStories = value;
                NotifyPropertyChanged();
            }
        }
        public ObservableCollection<Article> LatestStories
        {
            get => latestStories; set
            {
                if (latestStories == value) return;
                latestStories = value;
                NotifyPropertyChanged();
            }
        }

        public Command MenuCommand { get; set; }
        public Command BookmarkCommand { get; set; }
        public Command FeatureStoriesCommand { get; set; }
        public Command ItemSelectedCommand { get; set; }

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a call from the LatestStories
        /// setter raises a change for "LatestStories".
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }

        void MenuClicked(object obj)
        {
          
        }

        void BookmarkButtonClicked(object obj)
        {
            // The as cast yields null for a null or non-Article parameter, and such calls change
            // nothing.
            var selectedArticle = obj as Article;
            if (selectedArticle != null)
            {
                selectedArticle.IsBookmarked = !(selectedArticle.IsBookmarked);
            }
        }

        void FeatureStoriesClicked(object obj)
        {
          
        }
        void ItemSelected(object obj)
        {
          
        }
    }
}
