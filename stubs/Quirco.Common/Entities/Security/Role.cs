// Stand-in for the Quirco framework (Quirco.Common): a named set of permissions given to users.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Quirco.Common.EF;
using Quirco.Common.Entities.Dictionaries;

namespace Quirco.Common.Entities.Security
{
    [DataContract(IsReference = true)]
    [Table("Role", Schema = "security")]
    public class Role : ISimpleDictionaryEntity, IHasDeletedFlag
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        [Required]
        public string Name { get; set; }

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public virtual List<RolePermission> Permissions { get; set; }

        [NotMapped]
        public bool IsNew => Id == 0;

        [NotMapped]
        public bool IsDeleted
        {
            get { return DeletedDate.HasValue; }
            set { DeletedDate = value ? (DeletedDate ?? DateTime.Now) : (DateTime?)null; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
