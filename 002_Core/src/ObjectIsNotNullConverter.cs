using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// True when the bound value is set; view models clear their error texts with null, so an
    /// empty string still counts as an error.
    /// </summary>
    public class ObjectIsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
