// Stand-in for the Quirco MVVM framework: marks a method that in-program links can call
// (hms://handler/method?parameter=value).
using System;

namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class NavigationMethodAttribute : Attribute
    {
        public NavigationMethodAttribute()
        {
        }

        /// <summary>
        /// Marks a method of another view model that the links of the given handler reach.
        /// </summary>
        public NavigationMethodAttribute(Type handlerType)
        {
            HandlerType = handlerType;
        }

        public Type HandlerType { get; }
    }
}
