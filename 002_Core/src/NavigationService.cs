using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Shows the page mapped to a view model, with that view model as its BindingContext. Signed
    /// out, screens live in a top-level NavigationPage; once MainPage (the menu) is the root, the
    /// other screens live in its Detail. Every change runs on the main thread.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private static readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();

        /// <summary>
        /// Registers the view model too, so it must run before IoCContainer.Build. Each resolve gives
        /// a new instance: the PIN screen pushes a second one over itself to confirm the PIN.
        /// </summary>
        public static void ConfigureMap<TViewModel, TPage>() where TViewModel : BaseViewModel where TPage : Page
        {
            _mappings[typeof(TViewModel)] = typeof(TPage);
            IoCContainer.Instance.RegisterType<TViewModel>();
        }

        private static Page MainPage
        {
            get => Application.Current.MainPage;
            set => Application.Current.MainPage = value;
        }

        /// <summary>
        /// The stack screens are pushed on: the menu's Detail while it is shown, else the app's.
        /// </summary>
        private static NavigationPage CurrentNavigation => MainPage is MasterDetailPage masterDetail ? (NavigationPage)masterDetail.Detail : (NavigationPage)MainPage;

        public Task NavigateToAsync<TViewModel>() where TViewModel : BaseViewModel => NavigateToAsync<TViewModel>(null);

        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel =>
            ShowAsync<TViewModel>(parameter, page => CurrentNavigation.PushAsync(page));

        public Task NavigateAndClearBackStackAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel =>
            ShowAsync<TViewModel>(parameter, page =>
            {
                // Login and PIN screens leave the menu behind; the others stay under it while it is
                // shown.
                if (MainPage is MasterDetailPage masterDetail && !(page is MasterDetailPage)
                    && typeof(TViewModel) != typeof(LoginViewModel) && typeof(TViewModel) != typeof(PinAccessViewModel))
                {
                    masterDetail.Detail = new NavigationPage(page);
                    masterDetail.IsPresented = false;
                }
                else
                {
                    SetRoot(page);
                }
                return Task.CompletedTask;
            });

        public Task NavigateAndClearLastAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel =>
            ShowAsync<TViewModel>(parameter, async page =>
            {
                var navigation = CurrentNavigation;
                var last = navigation.CurrentPage;
                await navigation.PushAsync(page);
                navigation.Navigation.RemovePage(last);
            });

        public Task NavigateToRootAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel =>
            ShowAsync<TViewModel>(parameter, page =>
            {
                SetRoot(page);
                return Task.CompletedTask;
            });

        public Task NavigateBackAsync(object parameter = null) =>
            Device.InvokeOnMainThreadAsync(async () =>
            {
                var navigation = CurrentNavigation;
                await navigation.PopAsync();
                await NavigatedBackAsync(navigation.CurrentPage, parameter);
            });

        public Task OpenModalAsync<TViewModel>(object parameter = null) where TViewModel : BaseViewModel =>
            ShowAsync<TViewModel>(parameter, page => MainPage.Navigation.PushModalAsync(page));

        public Task CloseModalAsync(object parameter = null) =>
            Device.InvokeOnMainThreadAsync(async () =>
            {
                await MainPage.Navigation.PopModalAsync();
                var modals = MainPage.Navigation.ModalStack;
                await NavigatedBackAsync(modals.Count > 0 ? modals[modals.Count - 1] : CurrentNavigation.CurrentPage, parameter);
            });

        /// <summary>
        /// The view model is set before the page is shown, because pages use it in OnAppearing; it
        /// is initialized after, so the page is visible (and follows IsBusy) while it loads.
        /// </summary>
        private static Task ShowAsync<TViewModel>(object parameter, Func<Page, Task> show) where TViewModel : BaseViewModel =>
            Device.InvokeOnMainThreadAsync(async () =>
            {
                var viewModel = IoCContainer.Instance.Resolve<TViewModel>();
                var page = (Page)Activator.CreateInstance(_mappings[typeof(TViewModel)]);
                page.BindingContext = viewModel;
                await show(page);
                await viewModel.InitializeAsync(parameter);
            });

        /// <summary>
        /// The menu's MasterDetailPage is a root by itself; any other page gets its own stack.
        /// </summary>
        private static void SetRoot(Page page) => MainPage = page is MasterDetailPage ? page : new NavigationPage(page);

        private static Task NavigatedBackAsync(Page page, object parameter) =>
            (page?.BindingContext as BaseViewModel)?.NavigationBackAsync(parameter) ?? Task.CompletedTask;
    }
}
