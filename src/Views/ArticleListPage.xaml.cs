/*
 * Code-behind for a list page that hands each tapped Post to the view model in BindingContext so
 * it can open that post's detail page.
 */
using Syncfusion.ListView.XForms;
using Elvirix.ViewModels;
using Elvirix.Models.Posts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleListPage : ContentPage
    {

        /// <summary>
        /// Casts on every access, so the BindingContext must be an ArticleListViewModel when a tap
        /// occurs.
        /// </summary>
        ArticleListViewModel _context => (ArticleListViewModel)BindingContext;
        public ArticleListPage()
        {
            InitializeComponent();

        }

        async void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {

            // Taps on items that are not Post are ignored.
            if (e.ItemData is Post p)
            {
                await _context.GotoArticleDetailPage(p);

            }
        }
    }
}
