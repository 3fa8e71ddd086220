/*
 * Maps one entity of this system to a key and value in an external system named by SystemId, with
 * an optional link to it there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ExternalId : TorvitroEntity
    {
        /// <summary>
        /// EntityType and EntityId together identify the local entity without a foreign key, so
        /// rows of any entity type can be linked.
        /// </summary>
        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public long EntityId { get; set; }

        [DataMember]
        public string SystemId { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Link to the entity in the external system.
        /// </summary>
        [DataMember]
        public string Url { get; set; }
    }
}
