// Stand-in for the Quirco framework (Quirco.Common): marks a value that must not be null; a note for
// readers and analyzers only.
using System;

namespace Quirco.Common.Entities
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
