/*
 * Holds a single loaded object in Item. The data override just assigns it, which raises a change
 * notification, and returns a completed task carrying the assigned value.
 */
using System.Threading.Tasks;

namespace Core
{
    public abstract class BaseItemViewModel<T> : BaseDataViewModel<T> where T : class
    {
        private T _item;

        public T Item
        {
            get => _item;
            set => SetProperty(ref _item, value);
        }

        protected BaseItemViewModel(INavigationService navigationService, string title) : base(navigationService, title)
        {
        }

        protected BaseItemViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        protected override Task SetDataLoadedAsync(T data) => Task.FromResult(Item = data);
    }
}
