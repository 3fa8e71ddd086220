// Stand-in for the Quirco framework (Quirco.Common): the model wraps an entity of EntityType, so it
// is treated as that entity (for tags, for example).
using System;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class WrapsEntityOfTypeAttribute : Attribute
    {
        public WrapsEntityOfTypeAttribute(Type entityType)
        {
            EntityType = entityType;
        }

        public Type EntityType { get; }
    }
}
