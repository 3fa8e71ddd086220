// Stand-in for Prism 6 (Prism.Wpf): a live, sorted view over a region's views. Refresh compares
// the new contents with the last ones and raises Add or Remove for a single change, Reset otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Prism.Regions
{
    internal class ViewsCollection : IViewsCollection
    {
        private readonly Func<IEnumerable<object>> _source;
        private List<object> _items = new List<object>();

        public ViewsCollection(Func<IEnumerable<object>> source)
        {
            _source = source;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value)
        {
            return _items.Contains(value);
        }

        /// <summary>
        /// Contents and events change only when Refresh is called; Prism's ViewsCollection follows
        /// the region's item list through its CollectionChanged events and has no such method.
        /// </summary>
        public void Refresh()
        {
            var old = _items;
            var current = _source().ToList();
            _items = current;
            if (old.SequenceEqual(current))
                return;

            var handler = CollectionChanged;
            if (handler == null)
                return;

            if (current.Count == old.Count + 1 && old.All(current.Contains))
            {
                var added = current.First(v => !old.Contains(v));
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, current.IndexOf(added)));
            }
            else if (current.Count == old.Count - 1 && current.All(old.Contains))
            {
                var removed = old.First(v => !current.Contains(v));
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, old.IndexOf(removed)));
            }
            else
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public IEnumerator<object> GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
