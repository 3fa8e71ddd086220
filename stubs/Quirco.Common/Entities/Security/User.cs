// Stand-in for the Quirco framework (Quirco.Common): a user account with its roles and its own
// permission grants and revocations.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Quirco.Common.EF;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Formatting;

namespace Quirco.Common.Entities.Security
{
    [DataContract(IsReference = true)]
    [Table("User", Schema = "security")]
    public class User : ISimpleDictionaryEntity, IHasDeletedFlag, IHasTagsEntity
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        [Required]
        [MaxLength(64)]
        public string Login { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool IsActive { get; set; } = true;

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public string SerializedTags { get; set; }

        [DataMember]
        public virtual List<UserRole> Roles { get; set; }

        [DataMember]
        public virtual List<UserPermission> UserPermissions { get; set; }

        [NotMapped]
        public bool IsNew => Id == 0;

        [NotMapped]
        public bool IsDeleted
        {
            get { return DeletedDate.HasValue; }
            set { DeletedDate = value ? (DeletedDate ?? DateTime.Now) : (DateTime?)null; }
        }

        /// <summary>A user's name is made of its parts, so it cannot be set as a whole.</summary>
        [NotMapped]
        string ISimpleDictionaryEntity.Name
        {
            get { return GetFullName(); }
            set { throw new NotSupportedException(); }
        }

        public string GetFullName()
        {
            return NamesFormatter.GetFullName(LastName, FirstName, MiddleName);
        }

        public string GetLastNameAndInitials()
        {
            return NamesFormatter.GetLastNameAndInitials(LastName, FirstName, MiddleName);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(LastName) ? Login : GetLastNameAndInitials();
        }
    }
}
