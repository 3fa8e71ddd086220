/*
 * Joins one night-audit run (PropertyAuditLog) to one audit step (PropertyAuditContent) and
 * records that step's status and description within the run. Both foreign keys are non-nullable
 * longs, so each item names exactly one run and one step.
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
    public class PropertyAuditLogItem : TaggedEntity
    {
        [DataMember]
        public long PropertyAuditLogId { get; set; }

        [DataMember]
        public PropertyAuditLog PropertyAuditLog { get; set; }

        [DataMember]
        public long PropertyAuditContentId { get; set; }

        [DataMember]
        public PropertyAuditContent PropertyAuditContent { get; set; }

        [DataMember]
        public PropertyAuditStatus PropertyAuditStatus { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
