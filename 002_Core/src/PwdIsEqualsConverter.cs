using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// True when the bound password equals the ConverterParameter (ordinal, like the view models'
    /// own checks).
    /// </summary>
    public class PwdIsEqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value as string == parameter as string;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
