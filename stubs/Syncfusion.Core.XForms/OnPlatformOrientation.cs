// Stands in for Syncfusion's OnPlatformOrientation markup extensions (Syncfusion.XForms.Core).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Core
{
    // Gives the value set for this device, the most specific first: platform+idiom+orientation, idiom+orientation, idiom, Default.
    public abstract class OnPlatformOrientation<T> : IMarkupExtension<T>
    {
        readonly Dictionary<string, T> _values = new Dictionary<string, T>();

        T Get([CallerMemberName] string key = null) => _values.TryGetValue(key, out var value) ? value : default;
        void Set(T value, [CallerMemberName] string key = null) => _values[key] = value;

        public T Default { get => Get(); set => Set(value); }
        public T Desktop { get => Get(); set => Set(value); }
        public T PhonePortrait { get => Get(); set => Set(value); }
        public T PhoneLandscape { get => Get(); set => Set(value); }
        public T TabletPortrait { get => Get(); set => Set(value); }
        public T TabletLandscape { get => Get(); set => Set(value); }
        public T AndroidPhonePortrait { get => Get(); set => Set(value); }
        public T AndroidPhoneLandscape { get => Get(); set => Set(value); }
        public T iOSPhonePortrait { get => Get(); set => Set(value); }
        public T iOSPhoneLandscape { get => Get(); set => Set(value); }
        public T iOSTabletLandscape { get => Get(); set => Set(value); }

        public T ProvideValue(IServiceProvider serviceProvider)
        {
            var page = Application.Current?.MainPage;
            var orientation = page != null && page.Width > page.Height ? "Landscape" : "Portrait";
            var idiom = Device.Idiom.ToString();
            foreach (var key in new[] { Device.RuntimePlatform + idiom + orientation, idiom + orientation, idiom, nameof(Default) })
                if (_values.TryGetValue(key, out var value))
                    return value;
            return default;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public class OnPlatformOrientationStringValue : OnPlatformOrientation<string> { }

    public class OnPlatformOrientationDoubleValue : OnPlatformOrientation<double> { }

    public class OnPlatformOrientationThickness : OnPlatformOrientation<Thickness> { }
}
