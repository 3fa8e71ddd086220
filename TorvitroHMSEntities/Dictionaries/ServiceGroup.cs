/*
 * Groups service items under a property-specific entry and holds their defaults: department,
 * transaction code, folio pocket, good kind and posting flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class ServiceGroup : PropertySpecificDictionary
    {
        public const string SysStdMeal = "STDMEAL";

        public const string SysEquipment = "EQUIP";

        /// <summary>
        /// Parent group is kept by id only; no navigation property is declared for it.
        /// </summary>
        [DataMember]
        public long? ParentServiceGroupId { get; set; }

        [DataMember]
        public long? DepartmentId { get; set; }

        [DataMember]
        public virtual Department Department { get; set; }

        [DataMember]
        public long? DefaultTransactionCodeId { get; set; }

        [DataMember]
        public long? DefaultFolioPocketId { get; set; }

        [DataMember]
        public bool AllowPostOnReservationTimelines { get; set; }

        [DataMember]
        public bool DontPostTransaction { get; set; }

        /// <summary>
        /// Kept as raw text here, while StandardFolioPocket parses its field of the same name into
        /// FolioType values.
        /// </summary>
        [DataMember]
        public string ApplicableFolioTypes { get; set; }

        [DataMember]
        public GoodKind GoodKind { get; set; }

        [DataMember]
        public virtual List<ServiceItem> ServiceItems { get; set; }
    }
}
