/*
 * A binding converter that negates a bool both ways, so one bool property can drive a control
 * meaning its opposite.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FoV_Calculator
{
    /// <summary>
    /// Checks the Feet button from IsMeter, both ways.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This mirrors Convert, so a two-way binding round-trips the same bool.
            return !(bool)value;
        }
    }
}
