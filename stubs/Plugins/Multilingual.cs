// Stands in for Plugin.Multilingual: the app's current culture.
using System.Globalization;

namespace Plugin.Multilingual
{
    public class CrossMultilingual
    {
        public static CrossMultilingual Current { get; } = new CrossMultilingual();

        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.CurrentUICulture;
            set => CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = value;
        }
    }
}
