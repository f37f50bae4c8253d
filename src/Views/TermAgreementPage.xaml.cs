/*
 * Code-behind for the term agreement page, which blocks back navigation.
 */
using Prism.Mvvm;
using Xamarin.Forms;

namespace Elvirix.Views
{
	public partial class TermAgreementPage : ContentPage
	{
        public TermAgreementPage()
		{
			InitializeComponent ();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the user cannot leave this page
            // with it.
            return true;
        }
    }
}
