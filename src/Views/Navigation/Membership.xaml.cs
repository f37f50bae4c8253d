using Elvirix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Membership : ContentPage
    {
        private MembershipViewModel _context => (MembershipViewModel)BindingContext;

        public Membership()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The cached member may change while the tab is away (sign-in, logout).
            _context.GetUserInfo();
        }
    }
}
