/*
 * One-way WPF converter. A bool true becomes Visible; false, null or any non-bool value becomes
 * Collapsed, so hidden elements take no layout space. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SUPDInstaller.Converters
{
    public class BooleanToVisibilityConverter  : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isVisible)
            {
                return isVisible ? Visibility.Visible : Visibility.Collapsed;

            }
            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }


    }
}
