using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.EF;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Service : TaggedEntity, IHasDeletedFlag, ICloneable
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long? TimelineId { get; set; }

        [DataMember]
        public ReservationTimeline Timeline { get; set; }

        [DataMember]
        public long? PackageId { get; set; }

        [DataMember]
        public ReservationTimelinePackage Package { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public ServiceItemVariant ServiceItemVariant { get; set; }

        [DataMember]
        public long? LodgingReservationId { get; set; }

        [DataMember]
        [NotMapped]
        public LodgingReservation LodgingReservation { get; set; }

        [DataMember]
        public ServiceItemApplicationType ApplicationType { get; set; }

        [DataMember]
        public decimal Count { get; set; }

        [DataMember]
        public int? TotalQuantity { get; set; }

        [DataMember]
        public DateTime SupplementDateTime { get; set; }

        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime EndDateTime { get; set; }

        [DataMember]
        public decimal LocalCurrencyAmount { get; set; }

        [DataMember]
        public long LocalCurrencyId { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public List<Transaction> Transactions { get; set; }

        [DataMember]
        public List<ServiceItemReleaseFact> ReleaseFacts { get; set; }

        /// <summary>Ties together the copies of one service made at the same time.</summary>
        [DataMember]
        public Guid CorrelationId { get; set; }

        /// <summary>The service's charge (its first transaction).</summary>
        public Transaction Transaction => Transactions?.FirstOrDefault();

        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Tax included in one unit of the service: the included tax of its live transactions
        /// divided by the quantity (0 when there is none).
        /// </summary>
        public decimal GetIncludedTaxAmount()
        {
            if (Transactions == null || Count == 0)
                return 0m;
            return Transactions.Where(t => !t.IsDeleted).Sum(t => t.IncludedTaxAmount) / Count;
        }

        /// <summary>
        /// A copy as a new service (no Id) sharing the same transactions; release facts are not
        /// copied.
        /// </summary>
        public object Clone()
        {
            var clone = (Service)MemberwiseClone();
            clone.Id = 0;
            clone.RowVersion = null;
            clone.ReleaseFacts = null;
            return clone;
        }
    }
}
