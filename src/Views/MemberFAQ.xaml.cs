/*
 * Xamarin.Forms page that loads its XAML layout and blocks the hardware back button.
 */
using Xamarin.Forms;

namespace Elvirix.Views
{
    public partial class MemberFAQ : ContentPage
    {
        public MemberFAQ()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press handled, so the page is not popped.
            return true;
        }
    }
}
