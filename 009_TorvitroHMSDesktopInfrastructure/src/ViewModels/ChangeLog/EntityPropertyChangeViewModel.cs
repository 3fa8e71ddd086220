/*
 * Describes one property change from the change log: when and by whom, the dotted path to the
 * property, and its old and new values. The constructor classifies the change once into an
 * EntityPropertyChangeState. For values that are ids of a navigation property, it also looks up
 * readable names in the dictionaries. The Display values prefer those names over the raw values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities;
using Prism.Events;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Kinds;
using System.Collections;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    public class EntityPropertyChangeViewModel : DictionariesAwareViewModel
    {
        private readonly DateTime _date;

        private readonly string _author;

        /// <summary>
        /// Path segments from the root entity down to the property; PropertyName joins them with
        /// dots.
        /// </summary>
        private readonly List<string> _pathToPropertyParts;

        private readonly object _oldValue;

        private readonly object _newValue;

        /// <summary>
        /// Filled only for navigation-property ids resolved by UpdateDisplayNames; otherwise it
        /// stays null.
        /// </summary>
        private string _oldValueDictionaryString;

        private string _newValueDictionaryString;

        private readonly Type _propertyType;

        private readonly string _navigationPropertyName;

        private readonly EntityPropertyChangeState _state;

        public DateTime Date
        {
            get { return _date; }
        }

        public string Author
        {
            get { return _author; }
        }

        public List<string> PathToPropertyParts
        {
            get { return _pathToPropertyParts; }
        }

        public string PropertyName
        {
            get
            {
                // For example, the parts Guest, Address and City give "Guest.Address.City"; an
                // empty path gives an empty string.
                return !_pathToPropertyParts.Any() ? string.Empty : string.Join(".", _pathToPropertyParts);
            }
        }

        /// <summary>
        /// Для типов, которые можно получить из внешних словарей. 
        /// Обычная строка, соответствующая исходному значению свойства.
        /// </summary>
        public object DisplayOldValue
        {
            get
            {
                // Falls back to the raw value when no dictionary name was found, so the result may
                // be a name string or any other object.
                return !string.IsNullOrEmpty(_oldValueDictionaryString) ? _oldValueDictionaryString : OldValue;
            }
        }

        /// <summary>
        /// Для типов, которые можно получить из внешних словарей. 
        /// Обычная строка, соответствующая измененному значению свойства.
        /// </summary>
        public object DisplayNewValue
        {
            get
            {
                return !string.IsNullOrEmpty(_newValueDictionaryString) ? _newValueDictionaryString : NewValue;
            }
        }

        public object OldValue
        {
            get { return _oldValue; }
        }

        public object NewValue
        {
            get { return _newValue; }
        }

        public Type PropertyType
        {
            get { return _propertyType; }
        }

        public string DateAndAuthor
        {
            // The date uses the current culture's default DateTime format and is followed by a
            // space and the author.
            get { return _date.ToString() + " " + _author; }
        }

        public EntityPropertyChangeState State
        {
            get { return _state; }
        }

        public EntityPropertyChangeViewModel(DateTime date, string author, List<string> pathToPropertyParts, object oldValue, object newValue,  Type propertyType, string navigationPropertyName, 
            DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            _date = date;

            _author = author;

            _pathToPropertyParts = pathToPropertyParts;

            _oldValue = oldValue;
            _newValue = newValue;
            _propertyType = propertyType;
            _navigationPropertyName = navigationPropertyName;

            // The state is computed after all value fields are set, because UpdateState reads
            // them. It never changes later, since the values are read-only.
            _state = UpdateState();
            UpdateDisplayNames();
        }

        private void UpdateDisplayNames()
        {
            // The lookup happens only when the change names a navigation property and the value is
            // a boxed long. An int or string id is not looked up and is shown raw.
            if (!string.IsNullOrEmpty(_navigationPropertyName))
            {
                if (_oldValue is long)
                {
                    _oldValueDictionaryString = Dictionaries.GetObjectNameByDictionaryNameAndId(_navigationPropertyName, (long)_oldValue);
                }

                if (_newValue is long)
                {
                    _newValueDictionaryString = Dictionaries.GetObjectNameByDictionaryNameAndId(_navigationPropertyName, (long)_newValue);
                }
            }
        }

        private EntityPropertyChangeState UpdateState()
        {
            // Classification order: null to a value is Added, a value to null is Removed, equal
            // values (including both null) are Unchanged, and anything else is Changed.
            if (_oldValue == null && _newValue != null)
            {
                return EntityPropertyChangeState.Added;
            }

            if (_oldValue != null && _newValue == null)
            {
                return EntityPropertyChangeState.Removed;
            }

            // A value that is IEnumerable<object>, such as a list of entities, counts as
            // Unchanged. Strings are still compared by value because they are only
            // IEnumerable<char>, and a List<int> is not IEnumerable<object> because covariance
            // excludes value types.
            if (object.Equals(_oldValue, _newValue) || _oldValue is IEnumerable<object> || _newValue is IEnumerable<object>)
            {
                return EntityPropertyChangeState.Unchanged;
            }

            return EntityPropertyChangeState.Changed;
        }

    }
}
