/*
 * Tests whether a type derives from or implements another, comparing generic definitions and
 * ignoring type arguments. InheritsOrImplements normalizes the parent once. It then walks the
 * child's base-type chain toward object, checking each level directly and through its interfaces
 * with HasAnyInterfaces. For example, List<int> matches IList<string>, because both reduce to
 * List<> and IList<>.
 */
using System;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Documentation
{
    public static class ReflectionUtil
    {
        /// <summary>
        /// Whether or not a child has the same underlying type as a parent
        /// Works for classes, generics, value types, and interfaces
        /// </summary>
        public static bool InheritsOrImplements(this Type child, Type parent)
        {
            parent = ResolveGenericTypeDefinition(parent);

            var currentChild = child.IsGenericType
                                   ? child.GetGenericTypeDefinition()
                                   : child;

            // The loop stops at object without comparing it, so a parent of object yields false.
            while (currentChild != typeof(object))
            {
                if (parent == currentChild || HasAnyInterfaces(parent, currentChild))
                    return true;

                currentChild = currentChild.BaseType != null
                               && currentChild.BaseType.IsGenericType
                                   ? currentChild.BaseType.GetGenericTypeDefinition()
                                   : currentChild.BaseType;

                // Interfaces and object itself have no base type, so the walk ends here with
                // false.
                if (currentChild == null)
                    return false;
            }
            return false;
        }

        private static bool HasAnyInterfaces(Type parent, Type child)
        {
            return child.GetInterfaces()
                        .Any(childInterface =>
                        {
                            var currentInterface = childInterface.IsGenericType
                                                       ? childInterface.GetGenericTypeDefinition()
                                                       : childInterface;

                            return currentInterface == parent;
                        });
        }

        private static Type ResolveGenericTypeDefinition(Type parent)
        {
            var shouldUseGenericType = true;
            // Every generic parent, closed or open, ends up as its open definition; non-generic
            // types pass through unchanged.
            if (parent.IsGenericType
                && parent.GetGenericTypeDefinition() != parent)
                shouldUseGenericType = false;

            if (parent.IsGenericType && (shouldUseGenericType || !parent.IsGenericTypeDefinition))
                parent = parent.GetGenericTypeDefinition();
            return parent;
        }
    }
}
