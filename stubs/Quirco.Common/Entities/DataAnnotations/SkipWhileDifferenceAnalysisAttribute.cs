// Stand-in for the Quirco framework (Quirco.Common): the property is left out when two versions of
// an object are compared for changes.
using System;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SkipWhileDifferenceAnalysisAttribute : Attribute
    {
    }
}
