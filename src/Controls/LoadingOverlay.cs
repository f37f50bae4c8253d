/*
 * A translucent black layer with a centred spinner. Setting IsRunning both shows or hides the
 * layer and starts or stops the spinner.
 */
using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// A dimmed layer with a spinning indicator, shown while IsRunning is true.
    /// </summary>
    public class LoadingOverlay : ContentView
    {
        /// <summary>
        /// The change callback keeps IsVisible equal to the new IsRunning value.
        /// </summary>
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(LoadingOverlay), false,
            propertyChanged: (bindable, oldValue, newValue) => ((LoadingOverlay)bindable).IsVisible = (bool)newValue);

        public LoadingOverlay()
        {
            // Needed because the default false never triggers the change callback, so the layer
            // would otherwise start visible.
            IsVisible = false;
            // Black at 30% opacity, so the page stays visible behind the overlay.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.3);
            var indicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsRunning), source: this));
            Content = indicator;
        }

        public bool IsRunning
        {
            get { return (bool)GetValue(IsRunningProperty); }
            set { SetValue(IsRunningProperty, value); }
        }
    }
}
