/*
 * Presents KeyValueStorage entries that share a dotted key prefix as typed settings, read and
 * written through GetValue and SetValue or as dynamic members. An index by full key serves both
 * reads and writes, and new keys are also appended to the caller's collection. A fixed converter
 * table turns stored strings into the requested type.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Shared
{
    public class KeyValueObject : DynamicObject
    {
        private readonly string _keyPrefix;
        private readonly ICollection<KeyValueStorage> _items;
        /// <summary>
        /// Snapshot built in the constructor, so entries that other code adds to the collection
        /// later are not seen.
        /// </summary>
        private readonly Dictionary<string, KeyValueStorage> _dictionary;
        public IEnumerable<KeyValueStorage> Values
        {
            get { return _dictionary.Values; }
        }

        /// <summary>
        /// Only these result types are supported. Any other type, such as bool? or decimal?, makes
        /// GetValue throw ArgumentException.
        /// </summary>
        private readonly Dictionary<Type, Func<string, object>> _converters = new Dictionary<Type, Func<string, object>>
        {{ typeof (string), val => val },
         { typeof (object), val => val },
         { typeof (int), val => Convert.ToInt32(val) },
         { typeof (long), val => Convert.ToInt64(val) },
         { typeof (bool), val => Convert.ToBoolean(val) },
         { typeof (DateTime), val => Convert.ToDateTime(val) },
         { typeof (decimal), val => Convert.ToDecimal(val) },
         { typeof (int?), val => val == null ? (int?)null : Convert.ToInt32(val) },
         { typeof (long?), val => val == null ? (long?)null : Convert.ToInt64(val) }};

        public KeyValueObject(string keyPrefix, ICollection<KeyValueStorage> items)
        {
            // Normalizes the prefix so that "Settings" and "Settings." both give keys like
            // "Settings.Name". ToDictionary throws ArgumentException when two items share a key.
            if (!keyPrefix.EndsWith("."))
                keyPrefix += ".";

            _keyPrefix = keyPrefix;
            _items = items;
            _dictionary = items.ToDictionary(i => i.Key);
        }

        /// <summary>
        /// Through CallerMemberName, a property getter that calls GetValue(5) reads the key named
        /// after that property.
        /// </summary>
        public T GetValue<T>(T defaultValue, [CallerMemberName] string key = null)
        {
            return GetValue(() => defaultValue, key);
        }

        public T GetValue<T>(Func<T> defaultValueBuilder = null, [CallerMemberName] string key = null)
        {
            // The wrapping lambda is never null, so a missing key returns the builder's result, or
            // null when no builder is given, instead of throwing KeyNotFoundException.
            object @object = GetValue(typeof(T), key, () => { return defaultValueBuilder != null ? (object)defaultValueBuilder() : null; });
            return (T)@object;
        }
        
        public object GetValue(Type resultType, string key, Func<object> defaultValueBuilder = null)
        {
            KeyValueStorage kv;
            if (_dictionary.TryGetValue(_keyPrefix + key, out kv))
            {
                Func<string, object> converter;
                if (!_converters.TryGetValue(resultType, out converter))
                    throw new ArgumentException(string.Format("Unknown type to convert from: {0}", resultType));

                return converter(kv.Value);
            }

            if (defaultValueBuilder != null)
                return defaultValueBuilder();

            throw new KeyNotFoundException();
        }

        public void SetValue<T>(T value, [CallerMemberName] string key = null)
        {
            KeyValueStorage kv;
            if (!_dictionary.TryGetValue(_keyPrefix + key, out kv))
            {
                // New entries go into both the index and the shared collection, so later reads and
                // the caller both see them.
                kv = new KeyValueStorage { Key = _keyPrefix + key };
                _dictionary[kv.Key] = kv;
                _items.Add(kv);
            }

            // Stores the value's ToString text, which overwrites any existing value.
            kv.Value = value.ToString();
        }

        /// <summary>
        /// A missing key returns false, which makes the dynamic member read fail with a binder
        /// exception.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            try
            {
                result = GetValue(binder.ReturnType, binder.Name, null);
                return true;
            }
            catch (KeyNotFoundException)
            {
                result = null;
                return false;
            }
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            SetValue(value, binder.Name);
            return true;
        }
    }
}
