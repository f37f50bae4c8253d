/*
 * Builds the XAML page, then loads the bound view model's categories and then its remaining data
 * on a background task, so the constructor does not wait for loading.
 */
using System.Threading.Tasks;
using Elvirix.ViewModels.Onboarding;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile), Preserve(AllMembers = true)]
    public partial class OnBoardingGradientPage : ContentPage
    {
        private OnBoardingGradientViewModel _context => (OnBoardingGradientViewModel)BindingContext;

        public OnBoardingGradientPage()
        {
            try
            {
                InitializeComponent();
            }
            catch
            {
                //ignored
            }

            // Not awaited: the constructor returns at once, and the load runs off the UI thread.
            Task.Run(async () =>
            {
                await _context.LoadCategories();
                _context.LoadData();
            });
        }
    }
}
