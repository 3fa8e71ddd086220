/*
 * Declares KeyValueStorage access keyed by strings: a prefix search, a single get, single and
 * batch sets, and removal by key.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IKeyValueStorageRepository : IRepository<KeyValueStorage>
    {
        /// <summary>
        /// values and exceptValues both default to null, so a search by prefix alone passes only
        /// keyStart.
        /// </summary>
        IList<KeyValueStorage> GetByKeyStartingWith(string keyStart, string[] values = null, string[] exceptValues = null);

        KeyValueStorage GetByKey(string key);

        KeyValueStorage SetValueByKey(string key, string value);

        IEnumerable<KeyValueStorage> SetValuesByKey(IEnumerable<KeyValueStorage> values);

        void RemoveValueByKey(string key);
    }
}
