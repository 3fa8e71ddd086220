// Stand-in for the Quirco framework (Quirco.Common): an entity with a typed key.
namespace Quirco.Common.EF
{
    public interface IEntity<T> : IEntity
    {
        T Id { get; set; }

        /// <summary>True while the entity has not been stored yet (its key is still the default).</summary>
        bool IsNew { get; }
    }
}
