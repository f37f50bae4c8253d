/*
 * Code-behind for a compiled XAML page that, after building its components, starts its view model
 * loading the first card on a background thread.
 */
using Elvirix.ViewModels.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoucherPage : ContentPage
    {
        private VoucherViewModel _context => (VoucherViewModel)BindingContext;

        public VoucherPage()
        {
            InitializeComponent();

            // The task is not awaited, so the constructor returns before the card loads.
            System.Threading.Tasks.Task.Run(async () =>
            {
                await _context.GetFirstCard();
            });
        }
    }
}
