using System;
using System.Globalization;
using System.Windows.Data;

namespace SUPDInstaller.Converters
{
     public class RadioButtonConverter : IValueConverter
    {
        /// <summary>
        /// Checked when the bound value's text equals the parameter, ignoring case; e.g. Discovery
        /// matches "discovery".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null) //Without a value or a parameter the button is not selected.
                return false;

            string checkValue = value.ToString();

            string targetValue = parameter.ToString();

            bool outputValue = checkValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);


            return outputValue;
        }


        /// <summary>
        /// Only a button that becomes checked writes back. The parameter must then name a member of
        /// targetType, or Enum.Parse throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null) //Without a value or a parameter there is no selection
                return null;

            bool useValue = (bool)value;

            string targetValue = parameter.ToString();


            if (useValue)
                return Enum.Parse(targetType, targetValue);


            return null;
        }
    }
}
