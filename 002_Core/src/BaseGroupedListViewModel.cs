/*
 * Holds a grouped list for binding, where each group is a GroupingWrapper keyed by a string. Both
 * constructors call Init, which starts Items as an empty list and wires ItemClickCommand to the
 * overridable ExecuteItemClickCommand. Loaded data replaces Items as a whole.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Core
{
    public abstract class BaseGroupedListViewModel<T> : BaseDataViewModel<IList<GroupingWrapper<string, T>>> where T : class
    {
        private IList<GroupingWrapper<string, T>> _items;

        public Command<T> ItemClickCommand { get; private set; }

        public IList<GroupingWrapper<string, T>> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        protected BaseGroupedListViewModel(INavigationService navigationService, string title) : base(navigationService, title)
        {
            Init();
        }

        protected BaseGroupedListViewModel(INavigationService navigationService) : base(navigationService)
        {
            Init();
        }

        private void Init()
        {
            Items = new List<GroupingWrapper<string, T>>();
            ItemClickCommand = new Command<T>(async (item) => await ExecuteItemClickCommand(item));
        }

        protected override Task SetDataLoadedAsync(IList<GroupingWrapper<string, T>> data)
        {
            // Copies data into a new list and assigns it through the Items setter, so one change
            // notification covers the whole grouped collection rather than each group.
            return Task.Run(() =>
            {
                Items = new List<GroupingWrapper<string, T>>(data);
            });
        }

        protected virtual Task ExecuteItemClickCommand(T item) => Task.FromResult(true);
    }
}
