/*
 * Code-behind for a content page whose layout comes from its compiled XAML; it adds no behavior
 * beyond loading that markup.
 */
using Elvirix.Resources.Texts;
using Prism.Mvvm;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Elvirix.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ICLoginPage : ContentPage
    {
        public ICLoginPage()
        {
            // Builds the element tree from the XAML, so named elements exist only after this call
            // returns.
            InitializeComponent();
        }
    }
}
