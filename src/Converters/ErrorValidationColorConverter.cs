using System;
using System.Globalization;
using Xamarin.Forms;

namespace Elvirix.Converters
{
    /// <summary>
    /// Border of an e-mail entry from its focus (value) and the entry (parameter): an invalid
    /// address is red, a focused entry primary, otherwise grey; as a border width, 2 when
    /// highlighted, else 1.
    /// </summary>
    public class ErrorValidationColorConverter : IValueConverter
    {
        public int PageVariantParameter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isFocused = value is bool b && b;
            var hasError = (bool)new StringToBooleanConverter().Convert(value, typeof(bool), parameter, culture);
            if (targetType == typeof(double))
                return isFocused || hasError ? 2d : 1d;
            return Application.Current.Resources[hasError ? "Red" : isFocused ? "PrimaryColor" : "Gray-300"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
