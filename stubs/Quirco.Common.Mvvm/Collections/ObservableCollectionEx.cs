// Stand-in for the Quirco MVVM framework: observable collection that calls an action for each
// item added or removed once initialization is finished.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Quirco.Common.Mvvm.Collections
{
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        private readonly Action<T> _addAction;
        private readonly Action<T> _removeAction;
        private readonly Action _resetAction;
        private bool _initialized;
        private bool _muted;

        public ObservableCollectionEx()
        {
            _initialized = true;
        }

        public ObservableCollectionEx(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
            _initialized = true;
        }

        /// <summary>
        /// The actions run only after FinishInitialization, so the initial fill does not call them.
        /// </summary>
        public ObservableCollectionEx(Action<T> addAction, Action<T> removeAction)
        {
            _addAction = addAction;
            _removeAction = removeAction;
        }

        /// <summary>
        /// With a reset action, Clear calls it once instead of the remove action for each item.
        /// </summary>
        public ObservableCollectionEx(Action<T> addAction, Action<T> removeAction, Action resetAction)
            : this(addAction, removeAction)
        {
            _resetAction = resetAction;
        }

        public void FinishInitialization()
        {
            _initialized = true;
        }

        /// <summary>
        /// While muted, changes run no actions and raise no collection change; NotifyCollectionChanged
        /// afterwards tells the bindings.
        /// </summary>
        public void MuteEvents()
        {
            _muted = true;
        }

        public void UnmuteEvents()
        {
            _muted = false;
        }

        /// <summary>
        /// Tells the bindings that the whole collection changed, without running the actions.
        /// </summary>
        public void NotifyCollectionChanged()
        {
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                Add(item);
        }

        /// <summary>
        /// Removes the items matching the predicate (all without one), one by one so the remove
        /// action runs for each.
        /// </summary>
        public void RemoveAll(Func<T, bool> predicate = null)
        {
            foreach (var item in this.Where(predicate ?? (i => true)).ToList())
                Remove(item);
        }

        protected override void ClearItems()
        {
            if (_resetAction != null)
            {
                base.ClearItems();
                return;
            }
            foreach (var item in this.ToList())
                Remove(item);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_muted)
                return;
            if (_initialized)
            {
                if (e.Action == NotifyCollectionChangedAction.Reset && _resetAction != null)
                    _resetAction();
                if (e.OldItems != null && _removeAction != null)
                    foreach (T item in e.OldItems)
                        _removeAction(item);
                if (e.NewItems != null && _addAction != null)
                    foreach (T item in e.NewItems)
                        _addAction(item);
            }
            base.OnCollectionChanged(e);
        }
    }
}
