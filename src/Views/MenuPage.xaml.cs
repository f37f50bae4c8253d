using Xamarin.Forms;

namespace Elvirix.Views
{
    /// <summary>
    /// Root of "app:///MenuPage/NavigationPage/BottomNavigationPage": the navigation sets its Detail.
    /// </summary>
    public partial class MenuPage : FlyoutPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }
    }
}
