/*
 * Xamarin.Forms page code-behind; its layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationCodePage : ContentPage
    {
        public VerificationCodePage()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
