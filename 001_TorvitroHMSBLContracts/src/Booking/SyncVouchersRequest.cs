/*
 * Voucher sync contracts: one booking, a notification container, and shared-booking items, each
 * keyed by GenericNo with an invoice type.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class SyncVouchersRequest
    {
        [DataMember]
        public BookingModel Booking { get; set; }
        [DataMember]
        public SyncVouchersSharedBookingItemRequest[] SharedBookingItems { get; set; }
        [DataMember]
        public NotificationContainer Container { get; set; }
    }

    [DataContract]
    public class SyncVouchersSharedBookingItemRequest
    {
        [DataMember]
        public string GenericNo { get; set; }

        /// <summary>
        /// Nullable, so an item may omit a starting blank. InvoiceTypeId is not nullable and reads
        /// zero when unset.
        /// </summary>
        [DataMember]
        public long? StartingBlankId { get; set; }
        [DataMember]
        public long InvoiceTypeId { get; set; }
        [DataMember]
        public bool WithoutBlank { get; set; }
    }
}
