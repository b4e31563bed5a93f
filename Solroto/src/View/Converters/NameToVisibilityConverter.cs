using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solroto.View.Converters
{
    /// <summary>
    /// Visible when the bound name is the converter parameter, else collapsed.
    /// </summary>
    public class NameToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Equals(value, parameter) ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
