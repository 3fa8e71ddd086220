// Stand-in for the Telerik UI for WPF AggregateFunction<TElement, TResult> (commercial library):
// a group footer value computed by AggregationExpression from the group's items.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public class AggregateFunction<TElement, TResult>
    {
        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression { get; set; }
    }
}
