// Stand-in for the Quirco reporting UI: the known filter values, computed afresh on each read.
using System;
using System.Collections.Generic;
using Quirco.Common.Reporting.Wpf.Filters.Contracts;

namespace Quirco.Common.Reporting.Wpf.Filters
{
    public class FilterRepository<TContext> : IFilterRepository
    {
        public FilterRepository(TContext context)
        {
            Context = context;
        }

        protected TContext Context { get; }

        protected virtual Dictionary<string, object> KnownValues =>
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                ["now"] = DateTime.Now
            };
    }
}
