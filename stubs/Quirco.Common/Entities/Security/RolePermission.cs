// Stand-in for the Quirco framework (Quirco.Common): a permission a role grants, either in general
// or (with EntityType and EntityId) for one object only.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Quirco.Common.EF;

namespace Quirco.Common.Entities.Security
{
    [DataContract(IsReference = true)]
    [Table("RolePermission", Schema = "security")]
    public class RolePermission : IEntity<long>
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long RoleId { get; set; }

        [DataMember]
        public virtual Role Role { get; set; }

        [DataMember]
        public long PermissionId { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string EntityType { get; set; }

        [DataMember]
        public long? EntityId { get; set; }

        [NotMapped]
        public bool IsNew => Id == 0;
    }
}
