// Stand-in for the Quirco MVVM framework: the property is raised again whenever one of the
// named properties changes.
using System;

namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AffectedByPropertiesAttribute : Attribute
    {
        public AffectedByPropertiesAttribute(params string[] properties)
        {
            Properties = properties;
        }

        public string[] Properties { get; }
    }
}
