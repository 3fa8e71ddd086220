/*
 * Sellable service item of a service group, with its charging mode, time window, total quantity,
 * priced variants and the points of sale that offer it. DepartmentId, TransactionCodeId and
 * DefaultFolioPocketId are nullable, like the ServiceGroup fields of the same kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class ServiceItem : PropertySpecificDictionary
    {
        [DataMember]
        public string NameEn { get; set; }

        [DataMember]
        public long ServiceGroupId { get; set; }

        [DataMember]
        public virtual ServiceGroup ServiceGroup { get; set; }

        [DataMember]
        public long? DepartmentId { get; set; }

        [DataMember]
        public long? TransactionCodeId { get; set; }

        [DataMember]
        public long? DefaultFolioPocketId { get; set; }

        /// <summary>
        /// Same enum as ServiceItemVariant.ApplicationType, so each variant also carries a charging
        /// mode of its own.
        /// </summary>
        [DataMember]
        public ServiceItemApplicationType ApplicationType { get; set; }

        [DataMember]
        public GoodKind GoodKind { get; set; }

        [DataMember]
        public string MarkingCategory { get; set; }

        [DataMember]
        public TimeSpan? TimeStart { get; set; }

        [DataMember]
        public TimeSpan? TimeEnd { get; set; }

        /// <summary>
        /// Nullable; null and zero are distinct values.
        /// </summary>
        [DataMember]
        public int? TotalQuantity { get; set; }

        [DataMember]
        public virtual List<ServiceItemVariant> ServiceVariants { get; set; }

        [DataMember]
        public virtual List<ServiceItemPointOfSale> PointOfSales { get; set; }
    }
}
