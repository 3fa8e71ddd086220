// Stand-in for the Quirco MVVM framework: the link view models of a many-to-many relation, with
// the items that can be linked and the linked ones among them as a selection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Collections
{
    public class ManyToManyNestedCollection<TModel, TViewModel, TOther> : NestedObservableCollection<TModel, TViewModel>
        where TViewModel : IHasModel<TModel>
    {
        private readonly Func<TOther, TViewModel> _linkBuilder;
        private readonly Func<TViewModel, long> _otherKey;
        private bool _syncingSelection;

        /// <param name="availableItems">Items that can be linked.</param>
        /// <param name="linkBuilder">Builds a new link to an item.</param>
        /// <param name="otherKey">Id of the item a link points to.</param>
        public ManyToManyNestedCollection(IEnumerable<TOther> availableItems, Func<TOther, TViewModel> linkBuilder, Func<TViewModel, long> otherKey,
            ICollection<TModel> models, Func<TModel, TViewModel> viewModelBuilder, Func<TModel> modelBuilder = null)
            : base(models, viewModelBuilder, modelBuilder)
        {
            _linkBuilder = linkBuilder;
            _otherKey = otherKey;
            AvailableItems = availableItems.ToList();
            LinkedItems = new ObservableCollection<TOther>(AvailableItems.Where(IsLinked));
            LinkedItems.CollectionChanged += OnLinkedItemsChanged;
        }

        public IList<TOther> AvailableItems { get; }

        /// <summary>
        /// The available items that are linked; adding or removing one adds or removes its link.
        /// </summary>
        public ObservableCollection<TOther> LinkedItems { get; }

        private static long KeyOf(TOther other)
        {
            return Convert.ToInt64(other.GetType().GetProperty("Id").GetValue(other));
        }

        private bool IsLinked(TOther other)
        {
            var key = KeyOf(other);
            return this.Any(link => _otherKey(link) == key);
        }

        private void OnLinkedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_syncingSelection)
                return;
            if (e.OldItems != null)
                foreach (TOther other in e.OldItems)
                {
                    var key = KeyOf(other);
                    foreach (var link in this.Where(l => _otherKey(l) == key).ToList())
                        Remove(link);
                }
            if (e.NewItems != null)
                foreach (TOther other in e.NewItems)
                    if (!IsLinked(other))
                        Add(_linkBuilder(other));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            if (LinkedItems == null)
                return;
            _syncingSelection = true;
            try
            {
                foreach (var other in AvailableItems)
                {
                    var linked = IsLinked(other);
                    if (linked && !LinkedItems.Contains(other))
                        LinkedItems.Add(other);
                    else if (!linked && LinkedItems.Contains(other))
                        LinkedItems.Remove(other);
                }
            }
            finally
            {
                _syncingSelection = false;
            }
        }
    }
}
