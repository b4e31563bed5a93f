using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solroto.View.Converters
{
    /// <summary>
    /// Visible when the bound value equals the converter parameter, else collapsed; shows the
    /// sub-view a view model names.
    /// </summary>
    public class EqualsToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
