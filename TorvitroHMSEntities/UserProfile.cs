/*
 * Profile of a user account, serialized by data contract. It ties a security User, by UserId, to a
 * Department and carries personal details, phone and tax number, the properties the profile is
 * linked to, custom field values and cleaning assignments. It also holds a ConnectionInfo that is
 * not stored, plus two fixed system logins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// IsReference makes the serializer keep object identity, so the back reference from each
    /// UserProfileProperty to this profile is written once rather than recursing.
    /// </summary>
    [DataContract(IsReference = true)]
    public class UserProfile : TaggedEntity, Dictionaries.Interfaces.IHasCustomFieldValues
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public User User { get; set; }

        [DataMember]
        public long DepartmentId { get; set; }

        [DataMember]
        public Department Department { get; set; }

        [DataMember]
        public DateTime? BirthDate { get; set; }

        [DataMember]
        public string TaxIdentificationNumber { get; set; }

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// Join rows to properties; each one points back to this profile through UserProfileId and
        /// UserProfile.
        /// </summary>
        [DataMember]
        public List<UserProfileProperty> Properties { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        [DataMember]
        public List<CleaningAssignment> CleaningAssignments { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Filled by the server while the user is connected, otherwise null; not stored.
        /// </summary>
        [DataMember]
        [NotMapped]
        public UserConnectionInfo ConnectionInfo { get; set; }

        /// <summary>Login of the system user that runs the night audit.</summary>
        public const string SysAuditLogin = "sys.audit";

        /// <summary>Login of the system user of the integration services.</summary>
        public const string SysIntegrationLogin = "sys.integration";
    }
}
