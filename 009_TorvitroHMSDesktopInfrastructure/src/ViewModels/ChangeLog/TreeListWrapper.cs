/*
 * Wraps one node of an object comparison result for display in a tree list, with the date and
 * author of the change applied to every node. State and display values come from the node's old
 * and new values, with navigation-property ids replaced by names from the dictionaries. Children
 * are built lazily from the node's property comparison results. Each child is wrapped with the
 * same date, author, info map, state filter and dictionaries, and is kept only when its ObjectInfo
 * has a flag for one of the selected states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.ObjectCompare;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    public class TreeListWrapper : DictionariesAwareViewModel
    {
        private readonly DateTime _date;

        private readonly string _author;
        
        private readonly ObjectCompareResult _objectCompareResult;

        /// <summary>
        /// Maps each comparison node to its ObjectInfo. It is shared by the whole tree so that
        /// children can look up their own info.
        /// </summary>
        private readonly Dictionary<ObjectCompareResult, ObjectInfo> _resultToInfo;

        /// <summary>
        /// The selected states used to filter children; the same collection is passed down to every
        /// level.
        /// </summary>
        private readonly ICollection<EntityPropertyChangeState> _statesToShow;

        /// <summary>
        /// Built on first read of ChildTreeListWrappers; stays null when no child qualifies.
        /// </summary>
        private IList<TreeListWrapper> _childTreeListWrappers;

        private string _oldValueDictionaryString;

        private string _newValueDictionaryString;
        
        private readonly EntityPropertyChangeState _state;

        public TreeListWrapper(DateTime date, string author, ObjectCompareResult objectCompareResult, Dictionary<ObjectCompareResult, ObjectInfo> resultToInfo, 
            ICollection<EntityPropertyChangeState> statesToShow, DictionaryRegistry dictionaries)
            : base(dictionaries)
        {
            _date = date;
            _author = author;

            _objectCompareResult = objectCompareResult;
            _resultToInfo = resultToInfo;
            _statesToShow = statesToShow;
            // Computed after the compare result is stored, because UpdateState reads its values.
            _state = UpdateState();
            UpdateDisplayNames();
        }

        public EntityPropertyChangeState State { get { return _state; } }

        private EntityPropertyChangeState UpdateState()
        {
            if (_objectCompareResult.OldValue == null && _objectCompareResult.NewValue != null)
            {
                return EntityPropertyChangeState.Added;
            }

            if (_objectCompareResult.OldValue != null && _objectCompareResult.NewValue == null)
            {
                return EntityPropertyChangeState.Removed;
            }

            // Equal values, including both null, and any IEnumerable<object> on either side count
            // as Unchanged.
            if (object.Equals(_objectCompareResult.OldValue, _objectCompareResult.NewValue) || 
                _objectCompareResult.OldValue is IEnumerable<Object> || _objectCompareResult.NewValue is IEnumerable<Object>)
            {
                return EntityPropertyChangeState.Unchanged;
            }

            return EntityPropertyChangeState.Changed;
        }

        public DateTime Date
        {
            get { return _date; }
        }

        public string Author
        {
            get { return _author; }
        }

        public string PropertyName
        {
            get
            {
                // A named property shows its name, with the index appended for a collection item;
                // for example, property Rooms at index 2 gives "Rooms[2]". A node without a
                // property name, such as the root, shows its type's name.
                if (!string.IsNullOrEmpty(_objectCompareResult.PropertyName))
                {
                    return 
                        !_objectCompareResult.Index.HasValue ? 
                            _objectCompareResult.PropertyName : 
                            _objectCompareResult.PropertyName + "[" + _objectCompareResult.Index + "]";
                }

                return _objectCompareResult.Type.Name;
            }
        }

        /// <summary>
        /// Для типов, которые можно получить из внешних словарей. 
        /// Обычная строка, соответствующая исходному значению свойства.
        /// </summary>
        public string DisplayOldValue
        {
            get
            {
                // Order of preference: the dictionary name, then the raw value's ToString, then an
                // empty string for null, so the column always gets a string.
                if (!string.IsNullOrEmpty(_oldValueDictionaryString))
                {
                    return _oldValueDictionaryString;
                }

                if (OldValue != null)
                {
                    return OldValue.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Для типов, которые можно получить из внешних словарей. 
        /// Обычная строка, соответствующая измененному значению свойства.
        /// </summary>
        public string DisplayNewValue
        {
            get
            {
                if (!string.IsNullOrEmpty(_newValueDictionaryString))
                {
                    return _newValueDictionaryString;
                }

                if (NewValue != null)
                {
                    return NewValue.ToString();
                }

                return string.Empty;
            }
        }

        public object OldValue
        {
            get { return _objectCompareResult.OldValue; }
        }

        public object NewValue
        {
            get { return _objectCompareResult.NewValue; }
        }

        public Type PropertyType { get { return _objectCompareResult.PropertyType; } }

        public string DateAndAuthor
        {
            get { return _date.ToString() + " " + _author; }
        }

        private void UpdateDisplayNames()
        {
            // Names are looked up only for navigation properties whose value is a boxed long;
            // other ids are shown through ToString.
            if (!string.IsNullOrEmpty(_objectCompareResult.NavigationPropertyName))
            {
                if (_objectCompareResult.OldValue is long)
                {
                    _oldValueDictionaryString = Dictionaries.GetObjectNameByDictionaryNameAndId(_objectCompareResult.NavigationPropertyName, (long)_objectCompareResult.OldValue);
                }

                if (_objectCompareResult.NewValue is long)
                {
                    _newValueDictionaryString = Dictionaries.GetObjectNameByDictionaryNameAndId(_objectCompareResult.NavigationPropertyName, (long)_objectCompareResult.NewValue);
                }
            }
        }

        public IEnumerable<TreeListWrapper> ChildTreeListWrappers 
        {
            get
            {
                // The scan runs only while nothing is cached. If no child passes the filter, the
                // field stays null, the getter returns null, and the scan repeats on the next
                // read.
                if (_childTreeListWrappers == null && _objectCompareResult.PropertiesCompareResults != null)
                {
                    foreach (var childResult in _objectCompareResult.PropertiesCompareResults)
                    {
                        // A child whose info is null is skipped.
                        ObjectInfo info = _resultToInfo[childResult];

                        if (info != null)
                        {
                            bool shouldBeDisplayed = false;

                            // A child is shown when any selected state matches any of its flags.
                            // For example, with Added and Changed selected, a child with only
                            // HasRemoved is hidden.
                            if (_statesToShow.Contains(EntityPropertyChangeState.Added) && info.HasAdded)
                            {
                                shouldBeDisplayed = true;
                            }

                            if (_statesToShow.Contains(EntityPropertyChangeState.Removed) && info.HasRemoved)
                            {
                                shouldBeDisplayed = true;
                            }

                            if (_statesToShow.Contains(EntityPropertyChangeState.Changed) && info.HasChanged)
                            {
                                shouldBeDisplayed = true;
                            }

                            if (_statesToShow.Contains(EntityPropertyChangeState.Unchanged) && info.HasUnchanged)
                            {
                                shouldBeDisplayed = true;
                            }

                            if (shouldBeDisplayed)
                            {
                                if (_childTreeListWrappers == null)
                                {
                                    _childTreeListWrappers = new List<TreeListWrapper>();
                                }

                                // Children inherit the parent's date and author, so the whole
                                // subtree shows the same change event.
                                _childTreeListWrappers.Add(new TreeListWrapper(_date, _author, childResult, _resultToInfo, _statesToShow, Dictionaries));
                            }
                        }                                            
                    }
                }

                return _childTreeListWrappers;
            }
        }
    }
}
