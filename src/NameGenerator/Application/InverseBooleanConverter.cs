/*
 * Converts a bound boolean to its negation in one direction only; ConvertBack is unsupported.
 */
using System;
using System.Globalization;

namespace NameGenerator.Application
{
    public class InverseBooleanConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                // In case the binding is wrong, I don't want it to fail silently
                throw new System.InvalidOperationException("The target must be a boolean");
            }

            // The cast is unchecked, so the source value must be a boolean; a null or non-bool
            // value throws.
            return !(bool)value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
