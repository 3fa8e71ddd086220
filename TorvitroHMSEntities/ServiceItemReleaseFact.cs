/*
 * Records a quantity of a service item variant on a date, linked to a folio and to a Service, with
 * an optional point of sale and transaction. Service.Clone sets ReleaseFacts to null, so a cloned
 * service starts without these records.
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
    public class ServiceItemReleaseFact : TaggedEntity
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long ReservationTimelineServiceItemId { get; set; }

        /// <summary>
        /// Typed as Service; it is the navigation for ReservationTimelineServiceItemId.
        /// </summary>
        [DataMember]
        public Service ReservationTimelineServiceItem { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public ServiceItemVariant ServiceItemVariant { get; set; }

        [DataMember]
        public long? PointOfSaleId { get; set; }

        [DataMember]
        public PointOfSale PointOfSale { get; set; }

        /// <summary>
        /// Null when the record is not linked to a transaction.
        /// </summary>
        [DataMember]
        public long? TransactionId { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        /// <summary>
        /// Decimal, so partial quantities can be recorded.
        /// </summary>
        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
