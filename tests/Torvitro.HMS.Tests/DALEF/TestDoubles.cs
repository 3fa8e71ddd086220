using System;
using System.Collections;
using System.Collections.Generic;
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
            _sets[typeof(T)] = new ListDbSet<T>(items);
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
    }
}
