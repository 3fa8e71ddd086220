/*
 * Observable dictionary collection of view models, with lookups by Id and filtered, sorted WPF
 * views. SetItems replaces the contents and rebuilds an Id-to-item map. Get uses that map, but
 * while SetItems is running it scans the list instead. The collection-view properties build a new
 * view on every read, filtered by IsActive and DeletedDate and sorted by SortOrder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using System.Windows.Data;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public class DictionaryViewModel<TViewModel, TModel> : ObservableCollectionEx<TViewModel, TModel>, IGetObjectNameById
        where TViewModel : DictionarySimpleEntityViewModel<TModel>
        where TModel : ISimpleDictionaryEntity
    {
        public DictionaryViewModel(Func<TModel, TViewModel> viewModelBuilder)
            : base(viewModelBuilder)
        {            
        }        

        /// <summary>
        /// Active and not soft-deleted. This is the same rule as AllActive, but as a plain sequence
        /// without sorting.
        /// </summary>
        public IEnumerable<TViewModel> GetAllActive()
        {
            return this.Where(a => a.IsActive && !a.DeletedDate.HasValue);
        }

        /// <summary>
        /// Each read creates a new view object, so callers that keep a reference do not see filters
        /// set on later reads.
        /// </summary>
        public ICollectionView AllActive
        {
            get
            {
                var icView = new CollectionViewSource { Source = this }.View;
                icView.Filter = a =>
                {
                    var dict = a as TViewModel;
                    return dict != null && dict.IsActive && !dict.DeletedDate.HasValue;
                };
                icView.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending));

                return icView;
            }
        }

        /// <summary>
        /// Active entries, including those that have a DeletedDate.
        /// </summary>
        public ICollectionView AllActiveWithDeleted
        {
            get
            {
                var icView = new CollectionViewSource { Source = this }.View;
                icView.Filter = a =>
                {
                    var dict = a as TViewModel;
                    return dict != null && dict.IsActive;
                };
                icView.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending));
                return icView;
            }
        }

        /// <summary>
        /// Entries without a DeletedDate, whether active or not.
        /// </summary>
        public ICollectionView AllNonDeleted
        {
            get
            {
                var icView = new CollectionViewSource { Source = this }.View;
                icView.Filter = a =>
                {
                    var dict = a as TViewModel;
                    return dict != null && !dict.DeletedDate.HasValue;
                };
                icView.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending));
                return icView;
            }
        }

        public TViewModel Get(long? id)
        {
            if (!id.HasValue)
            {
                return null;
            }

            // During SetItems the map still describes the old items, so a linear search over the
            // current items is used.
            if (_isDictionaryUpdating)
            {
                return this.FirstOrDefault(a => a.Id == id);
            }

            return GetFromIdMap(id);
        }

        private TViewModel GetFromIdMap(long? id)
        {
            if (!id.HasValue || _idMap == null)
            {
                return null;
            }

            TViewModel val;
            if (!_idMap.TryGetValue(id.Value, out val))
            {
                return null;
            }

            return val;
        }

        /// <summary>
        /// Rebuilt only in SetItems. Before the first call it is null, and Get returns null for any
        /// id.
        /// </summary>
        private Dictionary<long, TViewModel> _idMap;
        private bool _isDictionaryUpdating = false;
        public override void SetItems(ICollection<TModel> newValues, bool partialUpdate = false)
        {
            try
            {
                _isDictionaryUpdating = true;
                base.SetItems(newValues, partialUpdate);
                // ToDictionary throws if two items share an Id, so the ids must be unique. The
                // finally block clears the updating flag even if this throws.
                _idMap = this.ToDictionary(v => v.Id);
            }
            finally
            {
                _isDictionaryUpdating = false;
            }
        }

        /// <summary>
        /// Returns an empty string for a null id or an unknown id.
        /// </summary>
        public string GetObjectNameById(long? id)
        {
            var vm = Get(id);
            return vm != null ? vm.Name : string.Empty;
        }
    }
}
