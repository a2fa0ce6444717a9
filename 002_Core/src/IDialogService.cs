using System.Threading.Tasks;

namespace Core
{
    public interface IDialogService
    {
        /// <summary>
        /// True when the user chose ok.
        /// </summary>
        Task<bool> DisplayAsync(string title, string message, string ok, string cancel);

        Task DisplayAsync(string title, string message, string cancel);

        Task DisplayAsync(string message, string cancel);

        /// <summary>
        /// An action sheet; returns the index of the chosen button.
        /// </summary>
        Task<int> DisplayAsync(string title, string cancel, string destruction, params string[] buttons);
    }
}
