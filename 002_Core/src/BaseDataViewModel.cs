using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Loads its data when the screen is initialized; DataLoaded turns true once it is shown.
    /// </summary>
    public abstract class BaseDataViewModel<T> : BaseViewModel
    {
        private bool _dataLoaded;

        protected BaseDataViewModel(INavigationService navigationService, string title) : base(navigationService, title)
        {
        }

        protected BaseDataViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public bool DataLoaded
        {
            get => _dataLoaded;
            protected set => SetProperty(ref _dataLoaded, value);
        }

        protected abstract Task<T> LoadDataAsync();

        protected abstract Task SetDataLoadedAsync(T data);

        /// <summary>
        /// Overrides the parameterless form, so navigation data is ignored unless a subclass
        /// overrides the other form.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            // Data is loaded first and then applied. If either step throws, DataLoaded stays
            // false.
            await SetDataLoadedAsync(await LoadDataAsync());
            DataLoaded = true;
        }
    }
}
