/*
 * XAML page, compiled ahead of time, whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Elvirix.Views;
using Xamarin.Forms.Internals;

namespace Elvirix.Views.Navigation
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class reservationpage : ContentPage
	{
		public reservationpage ()
		{
			InitializeComponent ();		
		}
	}
}
