/*
 * Xamarin.Forms page code-behind whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.ContactUs
{
    public partial class ContactProfilePage : ContentPage
    {
        public ContactProfilePage()
        {
            InitializeComponent();
        }
    }
}
