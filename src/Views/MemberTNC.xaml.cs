/*
 * Xamarin.Forms page that builds its XAML layout and ignores the hardware back button.
 */
using Xamarin.Forms;

namespace Elvirix.Views
{
    public partial class MemberTNC : ContentPage
    {
        public MemberTNC()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
