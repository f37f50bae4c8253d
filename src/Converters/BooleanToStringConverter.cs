/*
 * Turns any bound value into its ToString text for display, so true becomes "True" and null stays
 * null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Elvirix.Converters
{
    public class BooleanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a two-way binding that writes back through this converter throws.
            throw new NotSupportedException();
        }
    }
}
