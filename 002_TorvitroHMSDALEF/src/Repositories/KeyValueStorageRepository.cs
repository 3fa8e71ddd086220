/*
 * Stores text values under text keys, and saves or restores an object's public properties under
 * keys built from a namespace, the type name and the property name. StoreObject sends each
 * property through SetValueByKey, turning long, int and string sequences into comma-joined text.
 * RestoreObject loads every key under the prefix with GetByKeyStartingWith and converts each value
 * back to its property's type. SetValueByKey saves only when the value has changed, so storing an
 * unchanged object writes nothing.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torvitro.HMS.DAL.EF.Repositories {
    [DontLogChanges]
    public class KeyValueStorageRepository : TorvitroRepository<KeyValueStorage>, IKeyValueStorageRepository {
        /// <summary>
        /// The value filters run before the key filter. A null or empty array skips its filter, and
        /// both filters need an exact value match. The key test is a plain prefix match.
        /// </summary>
        public IList<KeyValueStorage> GetByKeyStartingWith(string keyStart, string[] values = null, string[] exceptValues = null) {
            var items = Data;
            
            if(values != null && values.Any()) {
                items = items.Where(k => values.Contains(k.Value));
            }
            
            if(exceptValues != null && exceptValues.Any()) {
                items = items.Where(k => !exceptValues.Contains(k.Value));
            }

            return items
                .Where(k => k.Key.StartsWith(keyStart))
                .ToList();
        }

        public KeyValueStorage GetByKey(string key) {
            return Data.FirstOrDefault(k => k.Key == key);
        }

        public KeyValueStorage SetValueByKey(string key, string value) {
            var storage = GetByKey(key) ?? 
                new KeyValueStorage {
                    Key = key
                };

            // A new record whose requested value is null is never saved, because its Value is
            // already null.
            if (storage.Value != value) {
                storage.Value = value;
                storage = Save(storage);
            }

            return storage;
        }

        /// <summary>
        /// An entry that is not new is updated as it is. A new entry is matched to an existing
        /// record by key, so saving updates that row rather than adding a second one with the same
        /// key. The lookups in Select run only when the sequence is enumerated.
        /// </summary>
        public IEnumerable<KeyValueStorage> SetValuesByKey(IEnumerable<KeyValueStorage> values) {
            var toSave = values
                            .Select(value => {
                                var exist = !value.IsNew ? value : (GetByKey(value.Key) ?? value);
                                exist.Value = value.Value;
                                return exist;
                            });

            return Save(toSave);
        }

        /// <summary>
        /// A key that does not exist is ignored.
        /// </summary>
        public void RemoveValueByKey(string key) {
            var item = GetByKey(key);
            if (item != null) {
                Delete(item);
            }
        }

        public T RestoreObject<T>(string @namespace, T obj) {
            // No separator is added between the namespace and the type name. Namespace "Ui" and
            // type Settings give the prefix "UiSettings", so property Theme is stored under
            // "UiSettings.Theme".
            var prefix = @namespace + typeof(T).Name;
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // The prefix can also match keys for other types whose names start the same way, so
            // each property is looked up by its full key below.
            var storage = GetByKeyStartingWith(prefix);
            foreach (var prop in props) {
                var keyValueStorage = storage.FirstOrDefault(v => v.Key == prefix + "." + prop.Name);
                if (keyValueStorage != null) {

                    // A stored empty string, which is how StoreObject saves a null property,
                    // restores as null.
                    if(string.IsNullOrEmpty(keyValueStorage.Value)) {
                        prop.SetValue(obj, null);
                        continue;
                    }

                    // The order of these checks matters. A string property is an
                    // IEnumerable<char>, not an IEnumerable<string>, so it falls through to
                    // ChangeType. A stored "1,2,3" becomes a long array {1, 2, 3}.
                    if(typeof(IEnumerable<long>).IsAssignableFrom(prop.PropertyType)) {
                        prop.SetValue(obj, keyValueStorage.Value.Split(',').Select(v => long.Parse(v)).ToArray());
                    }
                    else if(typeof(IEnumerable<int>).IsAssignableFrom(prop.PropertyType)) {
                        prop.SetValue(obj, keyValueStorage.Value.Split(',').Select(v => int.Parse(v)).ToArray());
                    }
                    else if(typeof(IEnumerable<string>).IsAssignableFrom(prop.PropertyType)) {
                        prop.SetValue(obj, keyValueStorage.Value.Split(','));
                    }
                    else {
                        // For a nullable property the value is converted to the underlying type,
                        // so "5" for an int? property becomes int 5.
                        prop.SetValue(obj, Convert.ChangeType(keyValueStorage.Value, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
                    }
                }
            }
            return obj;
        }

        public void StoreObject<T>(string @namespace, T obj) {
            var prefix = @namespace + typeof(T).Name;
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in props) {
                object val = prop.GetValue(obj);
                // A null property matches none of these checks, and Convert.ToString turns it into
                // an empty string.
                if(val is IEnumerable<long>) {
                    val = string.Join(",", ((IEnumerable<long>)val).ToArray());
                }
                else if(val is IEnumerable<int>) {
                    val = string.Join(",", ((IEnumerable<int>)val).ToArray());
                }
                else if(val is IEnumerable<string>) {
                    val = string.Join(",", ((IEnumerable<string>)val).ToArray());
                }
                SetValueByKey(prefix + "." + prop.Name, Convert.ToString(val));
            }
        }

        public KeyValueStorageRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator) {
        }
    }
}
