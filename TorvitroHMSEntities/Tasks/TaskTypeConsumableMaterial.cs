/*
 * Links a task type to one consumable material and the amount a task of that type uses, in the
 * same shape as TaskConsumableMaterial for a single task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities.Tasks
{
    [DataContract(IsReference = true)]
    public class TaskTypeConsumableMaterial : TaggedEntity
    {
        [DataMember]
        public long TaskTypeId { get; set; }

        [DataMember]
        public TaskType TaskType { get; set; }

        [DataMember]
        public long ConsumableMaterialId { get; set; }

        [DataMember]
        public ConsumableMaterial ConsumableMaterial { get; set; }

        /// <summary>
        /// Amount of the material a task of this type uses (stored in the ConsumedQuantity column).
        /// </summary>
        [DataMember]
        [Column("ConsumedQuantity")]
        public decimal SpendingAmount { get; set; }
    }
}
