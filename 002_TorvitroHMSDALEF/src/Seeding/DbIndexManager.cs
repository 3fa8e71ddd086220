/*
 * Decides whether database indexes must be rebuilt by comparing the configured indices version
 * with the one stored under a fixed key in the context's KeyValueStorage, and records the
 * configured version once they are rebuilt. Callers ask IndexesNeedsRecreation first, then call
 * IndexesUpdated after rebuilding.
 */
using System.Linq;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Configuration;

namespace Torvitro.HMS.DAL.EF.Seeding
{
    public class DbIndexManager
    {
        public DbIndexManager()
        {
            _indexVersion = ConfigurationManager.Get<string>("Database:IndicesVersion", "1");
        }

        /// <summary>
        /// Caches the first answer for the life of this instance; IndexesUpdated does not reset it.
        /// </summary>
        private bool? _indexesNeedsRecreation = null;
        private readonly string _indexVersion;
        const string KeyName = "TorvitroContext.DatabaseIndicesVersion";

        public bool IndexesNeedsRecreation(TorvitroContext context)
        {
            if (!_indexesNeedsRecreation.HasValue)
            {
                _indexesNeedsRecreation = ShouldRecreateIndexes(context);
            }
            return _indexesNeedsRecreation.Value;
        }

        private bool ShouldRecreateIndexes(TorvitroContext context)
        {
            var keyValue = context.KeyValueStorage.FirstOrDefault(k => k.Key == KeyName);
            if (keyValue == null)
            {
                return true;
            }
            if (_indexVersion == null)
            {
                return true;
            }
            // A stored "1" against a configured "2" gives true; equal strings give false.
            return keyValue.Value != _indexVersion;
        }

        /// <summary>
        /// Nothing is saved here; the new or changed row reaches the database only when the caller
        /// saves the context.
        /// </summary>
        public void IndexesUpdated(TorvitroContext context)
        {
            var keyValue = context.KeyValueStorage.FirstOrDefault(k => k.Key == KeyName);
            if (keyValue == null)
            {
                keyValue = new KeyValueStorage { Key = KeyName };
                context.KeyValueStorage.Add(keyValue);
            }
            keyValue.Value = _indexVersion.ToString();
        }

    }
}
