using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// True when the bound text is 6 to 16 characters long, the password length ActivatorService
    /// accepts.
    /// </summary>
    public class MinAndMaxLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text && text.Length >= 6 && text.Length <= 16;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
