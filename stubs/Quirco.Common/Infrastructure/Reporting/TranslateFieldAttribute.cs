// Stand-in for the Quirco framework (Quirco.Common): the caption a report shows for a field.
using System;

namespace Quirco.Common.Infrastructure.Reporting
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class TranslateFieldAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
