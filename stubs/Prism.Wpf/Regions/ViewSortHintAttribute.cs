// Stand-in for Prism 6 (Prism.Wpf): the key a region sorts a view type by.
using System;

namespace Prism.Regions
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ViewSortHintAttribute : Attribute
    {
        public ViewSortHintAttribute(string hint)
        {
            Hint = hint;
        }

        public string Hint { get; }
    }
}
