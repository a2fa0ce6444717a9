using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Asks the platform not to open the soft keyboard, so focusing the entry opens a picker
    /// instead. Without a platform effect registered under this id it does nothing.
    /// </summary>
    public class NoKeyboardEffect : RoutingEffect
    {
        public NoKeyboardEffect() : base("Core.NoKeyboardEffect")
        {
        }
    }
}
