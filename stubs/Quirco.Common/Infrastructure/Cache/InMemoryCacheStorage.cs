// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.Cache): cache storage in process memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure.Cache
{
    public class InMemoryCacheStorage : ICacheStorage
    {
        private readonly ConcurrentDictionary<Type, Entry> _entries = new ConcurrentDictionary<Type, Entry>();

        public IList<T> Get<T>()
        {
            if (!_entries.TryGetValue(typeof(T), out var entry))
            {
                return null;
            }
            if (entry.ExpiresAt.HasValue && entry.ExpiresAt.Value <= DateTime.UtcNow)
            {
                _entries.TryRemove(typeof(T), out _);
                return null;
            }
            return (IList<T>)entry.Items;
        }

        public void Put<T>(IList<T> items)
        {
            _entries[typeof(T)] = new Entry(items, null);
        }

        public void Remove<T>()
        {
            _entries.TryRemove(typeof(T), out _);
        }

        public void Expire<T>(TimeSpan after)
        {
            if (after <= TimeSpan.Zero)
            {
                Remove<T>();
                return;
            }
            var expiresAt = DateTime.UtcNow + after;
            if (_entries.TryGetValue(typeof(T), out var entry) && (!entry.ExpiresAt.HasValue || entry.ExpiresAt.Value > expiresAt))
            {
                _entries[typeof(T)] = new Entry(entry.Items, expiresAt);
            }
        }

        private sealed class Entry
        {
            public Entry(object items, DateTime? expiresAt)
            {
                Items = items;
                ExpiresAt = expiresAt;
            }

            public object Items { get; }

            public DateTime? ExpiresAt { get; }
        }
    }
}
