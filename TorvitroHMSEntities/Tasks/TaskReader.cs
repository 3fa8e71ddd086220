/*
 * Pairs one task with one user through TaskId and UserId; like TaskSubscriber it derives from
 * TorvitroEntity rather than TaggedEntity.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities.Tasks
{
    [DataContract(IsReference = true)]
    public class TaskReader : TorvitroEntity
    {
        [DataMember]
        public long TaskId { get; set; }

        [DataMember]
        public Task Task { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public User User { get; set; }
    }
}
