// Stand-in for the Quirco framework (Quirco.Common): questions about types asked when walking
// object graphs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Infrastructure
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True for types held as a single value: primitives, enums, string, decimal, date and time
        /// types, Guid, and nullable forms of these.
        /// </summary>
        public static bool IsTypePrimitive(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                   || type == typeof(Guid);
        }

        /// <summary>The element type of an array or IEnumerable&lt;T&gt;; object for an untyped IEnumerable; null otherwise.</summary>
        public static Type GetEnumerableType(this Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (enumerable != null)
                return enumerable.GetGenericArguments()[0];
            return typeof(IEnumerable).IsAssignableFrom(type) ? typeof(object) : null;
        }
    }
}
