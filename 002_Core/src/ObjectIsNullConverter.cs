/*
 * True only when the bound value is null, so an empty string gives false; ConvertBack throws, so
 * bindings can only be one-way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
    public class ObjectIsNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
