/*
 * A content page whose layout comes from its XAML, compiled at build time, with all members kept
 * from linker stripping.
 */
using Xamarin.Forms.Xaml;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace Elvirix.Views.Forms {
    [Xamarin.Forms.Internals.PreserveAttribute(AllMembers=true), Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ChangePINPage : Xamarin.Forms.ContentPage {
        
        public ChangePINPage() {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call runs.
            this.InitializeComponent();
        }
    }
}
