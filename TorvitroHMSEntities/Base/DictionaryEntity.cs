/*
 * Adds the common reference-list columns to tagged entities and implements IDictionaryEntity, so
 * every list type inherits the same naming, ordering and state fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Quirco.Common.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Base
{
    /// <summary>
    /// Reference-list entry: name, code, system code, sort order, colour, active and deleted state.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class DictionaryEntity : TaggedEntity, IDictionaryEntity
    {
        /// <summary>
        /// Required and MaxLength(255) make Name mandatory and cap it at 255 characters.
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(255)]
        public string Name { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string SystemCode { get; set; }

        /// <summary>
        /// Nullable and mapped, unlike the unstored IsDeleted flag inherited from TorvitroEntity.
        /// </summary>
        [DataMember]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// The initializer makes each newly constructed entry active.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// A float allows fractional values, such as 1.5 between 1 and 2.
        /// </summary>
        [DataMember]
        public float SortOrder { get; set; }

        [DataMember]
        public bool IsSystemRecord { get; set; }

        [DataMember]
        public string Color { get; set; }
    }
}
