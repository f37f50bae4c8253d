/*
 * XAML-compiled page whose constructor only loads its markup, exposing its binding context as a
 * typed view model.
 */
using Elvirix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderDetailPage : ContentPage
    {
        /// <summary>
        /// Each read recasts BindingContext; this throws if the context holds another type.
        /// </summary>
        private SliderDetailViewModel _context => (SliderDetailViewModel)BindingContext;

        public SliderDetailPage()
        {
            InitializeComponent();

        }


       
    }
}
