// Stand-in for the Quirco framework (Quirco.Common): a role held by a user.
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Quirco.Common.EF;

namespace Quirco.Common.Entities.Security
{
    [DataContract(IsReference = true)]
    [Table("UserRole", Schema = "security")]
    public class UserRole : IEntity<long>
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public virtual User User { get; set; }

        [DataMember]
        public long RoleId { get; set; }

        [DataMember]
        public virtual Role Role { get; set; }

        [NotMapped]
        public bool IsNew => Id == 0;
    }
}
