using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Navigates by view model; each view model's page comes from NavigationService.ConfigureMap.
    /// </summary>
    public interface INavigationService
    {
        Task NavigateToAsync<TViewModel>() where TViewModel : BaseViewModel;

        Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel;

        /// <summary>
        /// The page becomes the only one of its stack, so Back cannot leave it.
        /// </summary>
        Task NavigateAndClearBackStackAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel;

        /// <summary>
        /// Pushes the page, then removes the one it covers.
        /// </summary>
        Task NavigateAndClearLastAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel;

        /// <summary>
        /// Replaces the app's whole root, the menu included.
        /// </summary>
        Task NavigateToRootAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel;

        /// <summary>
        /// Pops the page; the view model shown again gets the parameter in NavigationBackAsync.
        /// </summary>
        Task NavigateBackAsync(object parameter = null);

        Task OpenModalAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel;

        /// <summary>
        /// Closes the modal; the view model shown again gets the parameter in NavigationBackAsync.
        /// </summary>
        Task CloseModalAsync(object parameter = null);
    }
}
