/*
 * Code-behind for a compiled XAML page that reads its binding context as a VoucherBarViewModel.
 */
using Elvirix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoucherBarPage : ContentPage
    {
        /// <summary>
        /// Casts on each read, so a binding context of any other type throws.
        /// </summary>
        private VoucherBarViewModel _context => (VoucherBarViewModel)BindingContext;

        public VoucherBarPage()
        {
            InitializeComponent();
        }
    }
}
