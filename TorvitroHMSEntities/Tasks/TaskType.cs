/*
 * Dictionary entry for a property's task type: optional department, store for materials, cleaning
 * type and default materials, plus flags for linking and reservability, a duration, name
 * templates, description and points.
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
    public class TaskType : PropertySpecificDictionary
    {
        /// <summary>Расходовать материалы</summary>
        [DataMember]
        public bool ConsumeMaterials { get; set; }

        [DataMember]
        public long? DepartmentId { get; set; }

        [DataMember]
        public Department Department { get; set; }

        [DataMember]
        public long? ConsumeStoreId { get; set; }

        /// <summary>
        /// Written as Store.Store because inside this namespace the plain name Store resolves to
        /// the namespace Torvitro.HMS.Entities.Store, not to the class.
        /// </summary>
        [DataMember]
        public Store.Store ConsumeStore { get; set; }

        [DataMember]
        public long? CleaningOnCompletionId { get; set; }

        [DataMember]
        public CleaningType CleaningOnCompletion { get; set; }

        [DataMember]
        public bool AllowLinking { get; set; }

        [DataMember]
        public float Duration { get; set; }

        [DataMember]
        public bool IsReservable { get; set; }

        [DataMember]
        public string TaskNameTemplates { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Default materials of the type, each with its amount in SpendingAmount.
        /// </summary>
        [DataMember]
        public List<TaskTypeConsumableMaterial> ConsumableMaterials { get; set; }

        [DataMember]
        public decimal Points { get; set; }
    }
}
