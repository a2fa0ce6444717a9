/*
 * Shows alerts and action sheets on the current application's main page and returns the user's
 * choice where there is one.
 */
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Core
{
    public class DialogService : IDialogService
    {

        public Task<bool> DisplayAsync(string title, string message, string ok, string cancel)
            => Application.Current.MainPage.DisplayAlert(title, message, ok, cancel);

       
        public Task DisplayAsync(string title, string message, string cancel)
            => Application.Current.MainPage.DisplayAlert(title, message, cancel);

       
        /// <summary>
        /// Passes an empty title.
        /// </summary>
        public Task DisplayAsync(string message, string cancel)
            => DisplayAsync(string.Empty, message, cancel);

        public async Task<int> DisplayAsync(string title, string cancel, string destruction, params string[] buttons)
        {
            var result = await Application.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons);
            // Maps the chosen label back to its position in buttons. Cancel, destruction or a
            // dismissal give -1 unless that text also appears in buttons. A duplicate label gives
            // its first index.
            return buttons.ToList().IndexOf(result);
        }
    }
}
