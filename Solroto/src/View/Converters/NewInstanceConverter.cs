using System;
using System.Globalization;
using System.Windows.Data;

namespace Solroto.View.Converters
{
    /// <summary>
    /// Gives a fresh instance of the value's type, so a shared element (e.g. one of
    /// SafeControlHelper.SafeControls) can be shown in several places without becoming the child
    /// of any of them.
    /// </summary>
    public class NewInstanceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : Activator.CreateInstance(value.GetType());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
