/*
 * Code-behind for a XAML-defined page that is compiled at build time and kept intact by the
 * linker.
 */
namespace Elvirix.Views.Forms {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    
    
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RetrieveEmailPage : ContentPage {
        
        public RetrieveEmailPage() {
            // Builds the page from its XAML; named elements stay null until this call.
            this.InitializeComponent();
        }
    }
}
