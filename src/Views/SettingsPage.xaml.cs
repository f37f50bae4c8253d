/*
 * Code-behind for a settings page: while the page is shown, the Android soft keyboard resizes the
 * window instead of panning it, and a combo box selection passes the chosen language to the page's
 * view model.
 */
using Elvirix.ViewModels.Navigation;
using Prism.Mvvm;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application;

namespace Elvirix.Views
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Casts BindingContext on each access, so it throws if the context is some other type.
        /// </summary>
        private SettingsViewModel Context => (SettingsViewModel)BindingContext;

        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The input mode is set on the whole application, so Resize stays in effect until
            // OnDisappearing switches it back.
            Application.UseWindowSoftInputModeAdjust(Prism.PrismApplicationBase.Current.On<Android>(),
                                          Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Restores panning so pages shown after this one are unaffected.
            Application.UseWindowSoftInputModeAdjust(Prism.PrismApplicationBase.Current.On<Android>(),
                                          Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Pan);
        }


        /// <summary>
        /// Assignment for new language
        /// </summary>
        private void LanguageSelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (e.Value != null)
            {
                // Values that are not LanguageSettings are ignored, leaving the previous language
                // in place.
                if (e.Value is Model.LanguageSettings selectedLanguage)
                    Context.LanguageSelected = selectedLanguage;
            }
        }

    }
}
