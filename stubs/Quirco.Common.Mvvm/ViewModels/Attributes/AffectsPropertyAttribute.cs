// Stand-in for the Quirco MVVM framework: when the property changes, the named properties are
// raised too.
using System;

namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AffectsPropertyAttribute : Attribute
    {
        public AffectsPropertyAttribute(params string[] properties)
        {
            Properties = properties;
        }

        public string[] Properties { get; }
    }
}
