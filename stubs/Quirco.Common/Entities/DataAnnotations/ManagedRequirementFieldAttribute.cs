// Stand-in for the Quirco framework (Quirco.Common): marks a property whose obligatoriness is set
// by the administrator. On a collection, AtLeastOneIsNotNull makes the collection one field.
using System;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ManagedRequirementFieldAttribute : Attribute
    {
        public bool AtLeastOneIsNotNull { get; set; }
    }
}
