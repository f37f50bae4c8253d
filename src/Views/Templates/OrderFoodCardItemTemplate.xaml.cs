/*
 * Code-behind for a XAML view compiled at build time that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderFoodCardItemTemplate : ContentView
    {
        public OrderFoodCardItemTemplate()
        {
            // Without this call, the controls declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
