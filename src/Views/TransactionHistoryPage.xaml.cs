/*
 * A Xamarin.Forms page whose content comes entirely from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransactionHistoryPage : ContentPage
	{
		public TransactionHistoryPage()
		{
			// Builds the controls declared in the XAML for this page.
			InitializeComponent();
		}
	}
}
