/*
 * Holds an account's generic number, type and status codes, NoPost flag, custom field values and
 * external ids. It is serialized with object references kept, so an object shared within a graph
 * is written once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Account : TaggedEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string AccountType { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public bool NoPost { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        /// <summary>
        /// NotMapped keeps this list out of the database mapping while DataMember still serializes
        /// it, so the ids only travel with the entity.
        /// </summary>
        [DataMember]
        [NotMapped]
        public List<ExternalId> ExternalIds { get; set; }
    }
}
