// Stand-in for the Quirco Prism extensions: keeps the latest opened items, newest first.
using System.Collections.ObjectModel;

namespace Quirco.Common.Prism.Navigation
{
    public class RecentItemsModel : IRecentItemsModel
    {
        private const int MaxItems = 20;

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public void Add(object item)
        {
            Items.Remove(item);
            Items.Insert(0, item);
            while (Items.Count > MaxItems)
                Items.RemoveAt(Items.Count - 1);
        }
    }
}
