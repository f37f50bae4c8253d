using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.ContactUs
{
    [XamlFilePath("Views\\ContactUs\\ContactProfilePage.xaml")]
    public partial class ContactProfilePage : ContentPage
    {
        /// <summary>
        /// Tap commands are bound in XAML; no BindingContext is set here.
        /// </summary>
        public ContactProfilePage()
        {
            InitializeComponent();
        }
    }
}
