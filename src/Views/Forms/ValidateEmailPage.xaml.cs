/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidateEmailPage : ContentPage
    {
        public ValidateEmailPage()
        {
            // Builds the XAML-defined controls; they exist only after this runs.
            InitializeComponent();
        }
    }
}
