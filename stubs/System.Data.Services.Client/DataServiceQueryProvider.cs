// Stand-in for the WCF Data Services client (System.Data.Services.Client) query provider: a LINQ
// query over a DataServiceQuery runs as a LINQ to Objects query over the entity set, which is read
// from the service when the query runs.
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Data.Services.Client
{
    internal class DataServiceQueryProvider : IQueryProvider
    {
        public IQueryable CreateQuery(Expression expression)
        {
            var elementType = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IQueryable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(EnumerableQuery<>).MakeGenericType(elementType), OnRead(expression));
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new EnumerableQuery<TElement>(OnRead(expression));
        }

        public object Execute(Expression expression)
        {
            return ((IQueryProvider)new EnumerableQuery<object>(Expression.Constant(new object[0]))).Execute(OnRead(expression));
        }

        public TResult Execute<TResult>(Expression expression)
        {
            return ((IQueryProvider)new EnumerableQuery<object>(Expression.Constant(new object[0]))).Execute<TResult>(OnRead(expression));
        }

        /// <summary>
        /// The expression with each service query in it replaced by a call that reads its rows.
        /// </summary>
        private static Expression OnRead(Expression expression)
        {
            return new ServiceQueryReplacer().Visit(expression);
        }

        private class ServiceQueryReplacer : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                var type = node.Value?.GetType();
                if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(DataServiceQuery<>))
                    return node;
                var read = type.GetMethod("ReadAll", BindingFlags.Instance | BindingFlags.NonPublic);
                return Expression.Call(Expression.Constant(node.Value, type), read);
            }
        }
    }
}
