    /*
     * Code-behind for a compiled-XAML page that builds its controls and reads its binding context
     * as the stamp view model.
     */
    using Elvirix.ViewModels.Navigation;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    namespace Elvirix.Views
    {
        [XamlCompilation(XamlCompilationOptions.Compile)]
        public partial class StampPage : ContentPage
        {
            public StampPage()
            {
                InitializeComponent();
            }

            /// <summary>
            /// Evaluated on each access; throws InvalidCastException if the BindingContext holds
            /// another type.
            /// </summary>
            private StampViewModel _context => (StampViewModel)BindingContext;
        }
    }
