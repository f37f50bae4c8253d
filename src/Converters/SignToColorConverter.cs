using System;
using System.Globalization;
using Xamarin.Forms;

namespace Elvirix.Converters
{
    /// <summary>
    /// A positive value (true) is shown in green, a negative one in red.
    /// </summary>
    public class SignToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Current.Resources[value is bool isPositive && isPositive ? "Green" : "Red"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
