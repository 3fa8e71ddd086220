/*
 * Turns a list of change-log entries into a filterable tree of differences between consecutive
 * snapshots of one entity. BuildItems compares each entry's entity with the next one's using a
 * reflection comparer. Each result is wrapped in a TreeListWrapper that carries the later entry's
 * date and author. The selected change states decide which comparisons reach RootWrapperItems, and
 * editing that selection rebuilds the whole list and announces RootWrapperItems again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.DAL.EF.ObjectComparers;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Infrastructure.ObjectCompare;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    public class CompareEntitiesViewModel : DictionariesAwareViewModel
    {
        private readonly IList<BaseEntityChangeLogEntry> _changeLogEntries;

        private ObservableCollection<DictionaryEnumItem<EntityPropertyChangeState, string>> _selectedEntityPropertyChangeStates;

        private ObservableCollection<TreeListWrapper> _rootWrapperItems;

        public CompareEntitiesViewModel(IList<BaseEntityChangeLogEntry> changeLogEntries, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            _changeLogEntries = changeLogEntries;

            // BuildItems reads SelectedEntityPropertyChangeStates, so this first call also creates
            // the default selection.
            BuildItems();
        }

        public ObservableCollection<DictionaryEnumItem<EntityPropertyChangeState, string>> SelectedEntityPropertyChangeStates
        {
            get
            {
                if (_selectedEntityPropertyChangeStates == null)
                {
                    _selectedEntityPropertyChangeStates = new ObservableCollection<DictionaryEnumItem<EntityPropertyChangeState, string>>();

                    // By default Added, Removed and Changed are shown, and Unchanged is hidden.
                    List<EntityPropertyChangeState> initiallySelectedStates =
                        new List<EntityPropertyChangeState> { EntityPropertyChangeState.Added, EntityPropertyChangeState.Removed, EntityPropertyChangeState.Changed };
                    _selectedEntityPropertyChangeStates.AddRange(Dictionaries.EntityPropertyChangeState.Where(epcs => { return initiallySelectedStates.Contains(epcs.Key); }));

                    // The handler is attached only after the initial AddRange. This way, filling
                    // the defaults does not trigger a rebuild while BuildItems is still reading
                    // the selection.
                    _selectedEntityPropertyChangeStates.CollectionChanged += _selectedEntityPropertyChangeStates_CollectionChanged;
                }

                return _selectedEntityPropertyChangeStates;
            }
        }

        private void _selectedEntityPropertyChangeStates_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            BuildItems();
            // BuildItems replaces the collection instead of editing it, so the view must be told
            // to fetch the new instance.
            OnPropertyChanged("RootWrapperItems");
        }

        public ObservableCollection<TreeListWrapper> RootWrapperItems
        {
            get { return _rootWrapperItems; }
        }

        private void BuildItems()
        {
            ReflectionDatabaseObjectComparer comparer = new ReflectionDatabaseObjectComparer();

            var rootWrapperItems = new List<TreeListWrapper>();

            // A fresh set is built on each rebuild and handed to every wrapper, so wrappers from
            // an earlier build keep the filter they were created with.
            var hashSetOfState = new HashSet<EntityPropertyChangeState>(SelectedEntityPropertyChangeStates.Select(epcs => { return epcs.Key; }));

            // Entry i is treated as the state before and entry i + 1 as the state after. Three
            // entries give two comparisons (0 with 1, 1 with 2); zero or one entry gives an empty
            // list.
            for (int i = 0; i < _changeLogEntries.Count - 1; i++)
            {
                var entityBefore = _changeLogEntries[i].GetEntity();
                var entityAfter = _changeLogEntries[i + 1].GetEntity();

                var compareResult = comparer.CompareObjects(entityBefore, entityAfter);

                var resultToInfo = comparer.PrepareObjectInfoDictionary(compareResult);
                var treeListWrapper = new TreeListWrapper(_changeLogEntries[i + 1].Date, _changeLogEntries[i + 1].Author,
                    compareResult, resultToInfo, hashSetOfState, Dictionaries);

                ObjectInfo info = resultToInfo[compareResult];

                // A comparison is kept when any selected state matches a flag in its root
                // ObjectInfo. For example, with only Changed selected, a result whose info has
                // only HasAdded set is dropped.
                if ((
                    ((hashSetOfState.Contains(EntityPropertyChangeState.Added) && info.HasAdded) ||
                    (hashSetOfState.Contains(EntityPropertyChangeState.Removed) && info.HasRemoved)) ||
                    (hashSetOfState.Contains(EntityPropertyChangeState.Changed) && info.HasChanged)) ||
                    (hashSetOfState.Contains(EntityPropertyChangeState.Unchanged) && info.HasUnchanged))
                {
                    rootWrapperItems.Add(treeListWrapper);
                }
            }

            _rootWrapperItems = new ObservableCollection<TreeListWrapper>(rootWrapperItems);
        }
    }
}
