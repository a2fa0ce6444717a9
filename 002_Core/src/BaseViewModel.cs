using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Base of every screen's view model; NavigationService shows the page first, then runs
    /// InitializeAsync with the navigation data.
    /// </summary>
    public abstract class BaseViewModel : NotifyPropertyChanged
    {
        protected readonly INavigationService _navigationService;

        private string _title;
        private bool _isBusy;

        /// <summary>
        /// Raised on every IsBusy set; pages start and stop their progress animations on it.
        /// </summary>
        public event Action<bool> BusyChanged;

        protected BaseViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            NeedHelpCommand = new Command(async () => await _navigationService.NavigateToAsync<NeedHelpViewModel>());
        }

        protected BaseViewModel(INavigationService navigationService, string title) : this(navigationService)
        {
            Title = title;
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                SetProperty(ref _isBusy, value);
                BusyChanged?.Invoke(value);
            }
        }

        public ICommand NeedHelpCommand { get; }

        /// <summary>
        /// For view models that need no navigation data.
        /// </summary>
        protected virtual Task InitializeAsync() => Task.CompletedTask;

        public virtual Task InitializeAsync(object navigationData) => InitializeAsync();

        /// <summary>
        /// Runs when this view model's page shows again after the page above it was closed.
        /// </summary>
        public virtual Task NavigationBackAsync(object parameter) => Task.CompletedTask;
    }
}
