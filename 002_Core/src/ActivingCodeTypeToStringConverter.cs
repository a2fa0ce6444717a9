using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Turns the checking screen's step into its text; anything else shows nothing.
    /// </summary>
    public class ActivingCodeTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This matches boxed ActivingCodeType values only. A boxed int with the same number
            // gives null.
            switch (value)
            {
                case ActivingCodeType.ValidatingCode:
                    return Resource.ValidatingYourCodeOfActivation;
                case ActivingCodeType.CodeValidated:
                    return Resource.CodeSuccessfullyValidated;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
