/*
 * Reusable content view whose layout is built from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Forms
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailEntry : ContentView
    {
        public EmailEntry()
        {
            // Creates the child controls from the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
