/*
 * Holds a flat list for binding in an ObservableCollection that is created once and then refilled
 * in place when data arrives. By default a click records the item in SelectedItem, and subclasses
 * can override that handler.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Core
{
    public abstract class BaseListViewModel<T> : BaseDataViewModel<IEnumerable<T>> where T : class
    {
        private T _selectedItem;

        public Command<T> ItemClickCommand { get; private set; }
        public ObservableCollection<T> Items { get; set; }

        public T SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        protected BaseListViewModel(INavigationService navigationService, string title) : base(navigationService, title)
        {
            Init();
        }

        protected BaseListViewModel(INavigationService navigationService) : base(navigationService)
        {
            Init();
        }

        private void Init()
        {
            Items = new ObservableCollection<T>();
            // Registers the collection with Xamarin.Forms so every access the framework makes to
            // it runs inside this callback under a lock on Items, which lets it be changed from
            // another thread without overlapping binding reads.
            BindingBase.EnableCollectionSynchronization(Items, null, (collection, context, accessMethod, writeAccess) =>
            {
                lock (Items)
                {
                    accessMethod?.Invoke();
                }
            });
            ItemClickCommand = new Command<T>(async (item) => await ExecuteItemClickCommand(item));
        }

        protected override async Task SetDataLoadedAsync(IEnumerable<T> data)
        {
            // Clearing comes first, so null data leaves the list empty instead of keeping old
            // items, and each later Add raises its own change.
            Items.Clear();
            data?.ForEach(item => Items.Add(item));
        }

        protected virtual async Task ExecuteItemClickCommand(T item)
        {
            SelectedItem = item;
        }
    }
}
