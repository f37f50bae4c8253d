using System;
using System.Globalization;
using Elvirix.Helpers;
using Xamarin.Forms;

namespace Elvirix.Converters
{
    /// <summary>
    /// From the entry's focus (value) and the entry itself (parameter): true when the entry has
    /// lost focus holding text that is not a valid e-mail address.
    /// </summary>
    public class StringToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (parameter as Entry)?.Text;
            return !(value is bool isFocused && isFocused) && !string.IsNullOrEmpty(text) && !ElvirixHelpers.CheckValidEmail(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
