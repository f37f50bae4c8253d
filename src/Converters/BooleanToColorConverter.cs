using System;
using System.Globalization;
using Xamarin.Forms;

namespace Elvirix.Converters
{
    /// <summary>
    /// Highlights a focused field: true gives the primary colour (as a border width: 2), false the
    /// grey border (1).
    /// </summary>
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isTrue = value is bool b && b;
            if (targetType == typeof(double))
                return isTrue ? 2d : 1d;
            return Application.Current.Resources[isTrue ? "PrimaryColor" : "Gray-300"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
