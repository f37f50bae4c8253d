/*
 * A resource dictionary filled from XAML compiled at build time, with all members kept from linker
 * removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the resources declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
