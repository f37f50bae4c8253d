/*
 * Code-behind for a member page that, each time the page appears, starts loading the member's
 * cards and then the user's info through its view model.
 */
using System;
using System.Threading.Tasks;
using Elvirix.ViewModels.Navigation;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemberInfoPage : ContentPage
	{
        /// <summary>
        /// Casts BindingContext on every access, so the page needs a MemberInfoViewModel bound
        /// before OnAppearing runs.
        /// </summary>
        MemberInfoViewModel _context => (MemberInfoViewModel)BindingContext;

		public MemberInfoPage ()
		{
			InitializeComponent ();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The task runs on a background thread and is not awaited, so the page shows at once.
            // Card loading completes before the user info request starts.
            Task.Run(async () => {
                await _context.LoadMyCards();
                await _context.GetUserInfo();
            });
        }

        private void SfListView_CardItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            
        }
    }
}
