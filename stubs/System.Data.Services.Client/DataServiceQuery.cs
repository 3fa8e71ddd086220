// Stand-in for the WCF Data Services client (System.Data.Services.Client) DataServiceQuery<T>: an
// entity set of the service as a LINQ query. Enumerating it reads the whole set from the service;
// LINQ operators put on it run on what was read, when the query runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace System.Data.Services.Client
{
    public class DataServiceQuery<TElement> : IOrderedQueryable<TElement>
    {
        private readonly DataServiceContext _context;

        internal DataServiceQuery(DataServiceContext context, Uri requestUri)
        {
            _context = context;
            RequestUri = requestUri;
            Expression = Expression.Constant(this);
        }

        public Uri RequestUri { get; }

        public Type ElementType => typeof(TElement);

        public Expression Expression { get; }

        public IQueryProvider Provider => new DataServiceQueryProvider();

        public IEnumerator<TElement> GetEnumerator()
        {
            return _context.Execute<TElement>(RequestUri).GetEnumerator();
        }

        internal IQueryable<TElement> ReadAll()
        {
            return _context.Execute<TElement>(RequestUri).AsQueryable();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
