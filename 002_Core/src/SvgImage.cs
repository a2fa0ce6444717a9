using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Names an icon by ResourceId (e.g. "ic_success"); drawing it is left to a platform renderer.
    /// Command runs when the image is tapped.
    /// </summary>
    public class SvgImage : View
    {
        public static readonly BindableProperty ResourceIdProperty =
            BindableProperty.Create(nameof(ResourceId), typeof(string), typeof(SvgImage));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SvgImage));

        public string ResourceId
        {
            get => (string)GetValue(ResourceIdProperty);
            set => SetValue(ResourceIdProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public SvgImage()
        {
            // Reads Command at tap time, so a binding that resolves later still takes effect.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Command?.Execute(null))
            });
        }
    }
}
