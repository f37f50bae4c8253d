using System;
using System.Threading.Tasks;
using Elvirix.Helpers;
using Elvirix.Models.LeadSource;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleTilePage : ContentPage
    {
        /// <summary>
        /// Assumes BindingContext is an ArticleTileViewModel; any other type makes this cast throw,
        /// and a null context makes every call below throw.
        /// </summary>
        private Elvirix.ViewModels.ArticleTileViewModel _context => (Elvirix.ViewModels.ArticleTileViewModel)BindingContext;
        public ArticleTilePage()
        {
            // Any XAML load failure is swallowed, so the page can appear with missing controls.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
            // Loading runs on a worker thread so the constructor returns at once; categories are
            // awaited first so LoadData runs after them. Exceptions here are not observed by the
            // page.
            Task.Run(async () =>
            {
                await _context.LoadCategories();
                _context.LoadData();
            });
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including returning from a pushed page, so the first card
            // is fetched again each time.
            Task.Run(async () =>
            {
                await _context.GetFirstCard();
            });
        }
        private async void OnSliderItemTapped(object sender, EventArgs e)
        {
            await _context.GotoSlideDetailPage();
        }
        private async void PostCategories_Tapped(object sender, EventArgs e)
        {
            var tappedEvent = e as TappedEventArgs;
            if (tappedEvent != null)
            {
                // Parameter must be a Post; any other type makes the cast yield null and reading
                // slug throws.
                var slug = (tappedEvent.Parameter as Models.Posts.Post).slug;
                // The "promotion" slug opens the orders page instead of an article list.
                if (slug == "promotion")
                {
                    await _context.GotoOrdersPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }

        private async void SfListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (e.ItemData != null)
            {
                var slug = (e.ItemData as Models.Posts.Post).slug;
                // The "outlet" slug opens store locations; every other slug opens its category's
                // article list.
                if (slug == "outlet")
                {
                    await _context.GotoStoreLocationPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }

        /// <summary>
        /// These handlers ignore the tapped item and always open the fixed category named in
        /// GlobalSettings.Slug.
        /// </summary>
        private async void SfListView_EventsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Event));
        }

        private async void SfListView_NewsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.News));
        }

        private async void SfListView_PostCategoriesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Postcategory));
        }

        private async void SfListView_PromotionsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Promotion));
        }

        private async void SfListView_UncategorizesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Uncategorized));
        }

        /// <summary>
        /// Same routing as SfListView_ItemTapped, for the plain Xamarin.Forms ListView.
        /// </summary>
        private async void ListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                var slug = (e.Item as Models.Posts.Post).slug;
                if (slug == "outlet")
                {
                    await _context.GotoStoreLocationPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }
    }
}
