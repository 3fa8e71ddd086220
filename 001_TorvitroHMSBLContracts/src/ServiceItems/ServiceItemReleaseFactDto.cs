/*
 * Data contract for one service item release entry: its date range, the transaction, folio, item
 * and variant it belongs to, the supplement time, an optional point of sale and room, quantities
 * and price, guest layout and guests, key cards and tokens, tags and related release fact ids.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
	[DataContract]
	public class ServiceItemReleaseFactDto
	{
	    [DataMember]
		public OpenDateRange DateRange { get; set; }

		[DataMember]
		public long TransactionId { get; set; }

		[DataMember]
		public string FolioGenericNo { get; set; }

        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
		public long ServiceItemId { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public DateTime SupplementDateTime { get; set; }

        [DataMember]
        public long? PointOfSaleId { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        /// <summary>
        /// Count and ReleasedCount are decimals, so fractional quantities are carried as they are.
        /// </summary>
        [DataMember]
        public decimal Count { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public bool IsIncludedInRate { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public decimal ReleasedCount { get; set; }

        [DataMember]
        public ReservationGuest[] Guests { get; set; }

        [DataMember]
        public string[] KeyCards { get; set; }

        [DataMember]
        public string[] KeyTokens { get; set; }

        [DataMember]
        public string Tags { get; set; }

        /// <summary>
        /// This is an array of ids, so one entry can refer to several release facts.
        /// </summary>
        [DataMember]
        public long[] ReleaseFactIds { get; set; }
	}
}
