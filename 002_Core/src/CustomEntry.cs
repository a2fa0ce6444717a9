/*
 * Extends the Xamarin.Forms Entry with two one-way bindable properties, HasError and Padding.
 * Their CLR wrappers only read and write the stored BindableProperty value, so both can be set
 * from bindings or styles.
 */
using Xamarin.Forms;

namespace Core
{
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty HasErrorProperty =
            BindableProperty.Create(nameof(HasError), typeof(bool), typeof(CustomEntry), null, BindingMode.OneWay);

        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(CustomEntry), null, BindingMode.OneWay);

        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }
    }
}
