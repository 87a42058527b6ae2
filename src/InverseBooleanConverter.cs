/*
 * Negates a bool in both directions for bindings, so true displays as false and writing false back
 * stores true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    [ValueConversion(typeof(Boolean), typeof(Boolean))]
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing assumes a bool, so null or any other type throws.
            return !(Boolean)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(Boolean)value;
        }

        #endregion
    }
}
