/*
 * Fades an element's BackgroundColor to a new color and returns a task that finishes when the fade
 * ends. Each RGBA channel moves in a straight line from the starting color. At t = 0.5, going from
 * R 0 to R 1 gives R 0.5.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Core
{
    public static class VisualElementExtensions
    {
        /// <summary>
        /// Fades the background to newColor; the task's result is true when the fade was cut off.
        /// </summary>
        public static Task<bool> ChangeBackgroundColorTo(this VisualElement self, Color newColor, uint length = 250, Easing easing = null)
        {
            // The starting color is read once, so the fade always runs from the color the element
            // had when the call began.
            var fromColor = self.BackgroundColor;
            var done = new TaskCompletionSource<bool>();

            self.Animate(nameof(ChangeBackgroundColorTo),
                t => Color.FromRgba(fromColor.R + t * (newColor.R - fromColor.R),
                                    fromColor.G + t * (newColor.G - fromColor.G),
                                    fromColor.B + t * (newColor.B - fromColor.B),
                                    fromColor.A + t * (newColor.A - fromColor.A)),
                color => self.BackgroundColor = color,
                16, length, easing,
                (color, cancelled) => done.SetResult(cancelled));

            return done.Task;
        }
    }
}
