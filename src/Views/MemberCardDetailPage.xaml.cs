using Elvirix.ViewModels;
using Elvirix.ViewModels.Navigation;
using Prism.AppModel;
using Syncfusion.SfBarcode.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberCardDetailPage : ContentPage
    {
        /// <summary>
        /// Cast runs on every access and throws if BindingContext holds another type.
        /// </summary>
        MemberCardDetailViewModel _context => (MemberCardDetailViewModel)BindingContext;

        public MemberCardDetailPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs each time the page appears, so the user info reloads when returning to it.
            _context.GetUserInfo();
        }
    }
}
