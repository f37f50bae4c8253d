/*
 * Code-behind for a Xamarin.Forms page with XAML compiled at build time; it only loads that markup
 * and exposes its binding context as a typed view model.
 */
using Elvirix.Resources.Texts;
using Elvirix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [Preserve(AllMembers = true), XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedemptionPinPage : ContentPage
    {
        /// <summary>
        /// Direct cast: throws if BindingContext holds another type, and yields null while none is
        /// set.
        /// </summary>
        RedemptionPinViewModel _context => (RedemptionPinViewModel)BindingContext;
        public RedemptionPinPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


    }
}
