using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Quirco.Common.EF;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities.Base
{
    /// <summary>
    /// Base of every stored entity: key, row version and who/when created and last changed it.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class TorvitroEntity : Entity<long>, IStatefulEntity, IHasDeletedFlag
    {
        [DataMember]
        [Timestamp]
        public byte[] RowVersion { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public long? CreatedUserId { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public long? ModifiedUserId { get; set; }

        /// <summary>
        /// Set by the client on an entity it wants removed; the flag travels with the entity graph
        /// to the server and is not stored.
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }

        public void MarkDeleted(bool isDeleted = true)
        {
            IsDeleted = isDeleted;
        }
    }
}
