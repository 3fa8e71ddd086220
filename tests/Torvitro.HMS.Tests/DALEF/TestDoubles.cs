using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.DAL.EF;

namespace Torvitro.HMS.Tests.DALEF
{
    /// <summary>An entity set over a list, so repository queries run as LINQ to objects.</summary>
    internal sealed class ListDbSet<T> : DbSet<T>, IQueryable<T> where T : class
    {
        private readonly List<T> _items;
        private readonly IQueryable<T> _query;

        public ListDbSet(params T[] items)
        {
            _items = items.ToList();
            _query = _items.AsQueryable();
        }

        public IReadOnlyList<T> Items => _items;

        public override T Add(T entity)
        {
            _items.Add(entity);
            return entity;
        }

        /// <summary>
        /// As the migrations extension: an entity replaces the listed one of the same identifier,
        /// else it is added; an id of 0 is a new row, matching none.
        /// </summary>
        public void AddOrUpdate(Expression<Func<T, object>> identifierExpression, params T[] entities)
        {
            var identifier = identifierExpression.Compile();
            foreach (var entity in entities)
            {
                var key = identifier(entity);
                var index = Equals(key, 0L) ? -1 : _items.FindIndex(i => Equals(identifier(i), key));
                if (index < 0)
                    _items.Add(entity);
                else
                    _items[index] = entity;
            }
        }

        public override ObservableCollection<T> Local => new ObservableCollection<T>(_items);

        Type IQueryable.ElementType => _query.ElementType;

        Expression IQueryable.Expression => _query.Expression;

        IQueryProvider IQueryable.Provider => _query.Provider;

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>A hotel context whose sets are lists; it never opens a database connection.</summary>
    internal sealed class ListTorvitroContext : TorvitroContext
    {
        private readonly Dictionary<Type, object> _sets = new Dictionary<Type, object>();

        public ListTorvitroContext()
            : base("ListTorvitroContext")
        {
        }

        public ListTorvitroContext With<T>(params T[] items) where T : class
        {
            foreach (var item in items)
            {
                Set<T>().Add(item);
            }
            return this;
        }

        public override DbSet<T> Set<T>()
        {
            if (!_sets.TryGetValue(typeof(T), out var set))
            {
                _sets[typeof(T)] = set = new ListDbSet<T>();
            }
            return (DbSet<T>)set;
        }

        /// <summary>The lists hold the entities at once; there is nothing to write.</summary>
        public override int SaveChanges() => 0;
    }
}
