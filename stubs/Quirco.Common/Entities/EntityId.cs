// Stand-in for the Quirco framework (Quirco.Common.Entities): names one entity by its type name and key.
namespace Quirco.Common.Entities
{
    public class EntityId<T>
    {
        /// <summary>Full name of the entity's type.</summary>
        public string TypeName { get; set; }

        public T Id { get; set; }
    }
}
