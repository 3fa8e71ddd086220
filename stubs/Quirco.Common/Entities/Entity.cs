// Stand-in for the Quirco framework (Quirco.Common): base class of an entity with a typed key.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Quirco.Common.EF;

namespace Quirco.Common.Entities
{
    [DataContract(IsReference = true)]
    public abstract class Entity<T> : IEntity<T>
    {
        [DataMember]
        [Key]
        public T Id { get; set; }

        /// <summary>
        /// Not saved yet: the key is assigned by the database on insert.
        /// </summary>
        [NotMapped]
        public bool IsNew => EqualityComparer<T>.Default.Equals(Id, default(T));

        /// <summary>
        /// Saved entities are equal when they are of one type and have one key, so copies of an
        /// entity from different server answers match; unsaved ones only as the same instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as Entity<T>;
            return other != null && !IsNew && !other.IsNew && EqualityComparer<T>.Default.Equals(Id, other.Id) && GetType() == other.GetType();
        }

        public override int GetHashCode()
        {
            return IsNew ? RuntimeHelpers.GetHashCode(this) : Id.GetHashCode();
        }
    }
}
