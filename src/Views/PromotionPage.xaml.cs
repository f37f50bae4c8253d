/*
 * Code-behind for a promotion page: the constructor builds the XAML layout and then starts
 * background loading through the view model, and tap handlers turn a slug into a category id and
 * ask the view model to open the matching article list. All work goes through _context, which
 * casts BindingContext again on every access. BindingContext must therefore be a
 * PromotionPageViewModel before the load task or any handler runs.
 */
using Elvirix.Controls;
using Elvirix.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionPage : ContentPage
    {

        /// <summary>
        /// クラス変数に共通プロパティ設定
        /// </summary>
        private PromotionPageViewModel _context => (PromotionPageViewModel)BindingContext;
        public PromotionPage() 
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
            }

            // ローダーの表示は当メソッドでは行わない。
            Task.Run(async () =>
           {
               // Categories are awaited before LoadData starts, so data loading always follows
               // category loading; the task runs off the UI thread and the constructor does not
               // wait for it.
               await _context.LoadCategories();
               _context.LoadData();
          });

            return;
      
        


        }

        /// <summary>
        /// スライダーの項目を押した時のイベント
        /// </summary>
        async void OnSliderItemTapped(object sender, EventArgs e)
        {
            // The view model decides the target page; the sender and event args are not used.
            await _context.GotoSlideDetailPage();
        }

        async void SfListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // A tap that carries no item is ignored.
            if (e.ItemData == null)
            {
                return;
            }
            // The tapped post's slug becomes a category id, which picks the article list to open.
            var slug = (e.ItemData as Elvirix.Models.Posts.Post).slug;
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(slug));
        }

        /// <summary>
        /// These handlers ignore which row was tapped: each list is tied to one fixed slug from
        /// GlobalSettings, so any tap opens that slug's category.
        /// </summary>
        async void SfListView_EventsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Event));

        async void SfListView_NewsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.News));

        async void SfListView_PostCategoriesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Postcategory));

        async void SfListView_PromotionsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Promotion));

        async void SfListView_UncategorizesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
            await _context.GotoArticlesListPage(Elvirix.Helpers.ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Uncategorized));
    }
}
