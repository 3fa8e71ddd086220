/*
 * Describes a room type: its class and category, an optional parent type with child types, and its
 * structure and component count. It also holds guest counts, area, flags for overbooking and
 * repair requests, cleaning settings and a shared lock code. It lists the rooms of the type, its
 * allowed and cyclic cleanings, access areas, equipment and seatings. The rate, matrix row, quota
 * and key card rows that refer to it are listed as well.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true), System.ComponentModel.DisplayName("Тип номера")]
    public class RoomType : PropertySpecificDictionary
    {
        [DataMember]
        public long RoomTypeClassId { get; set; }

        [DataMember]
        public virtual RoomTypeClass RoomTypeClass { get; set; }

        [DataMember]
        public long RoomTypeCategoryId { get; set; }

        [DataMember]
        public virtual RoomTypeCategory RoomTypeCategory { get; set; }

        /// <summary>
        /// Types can nest: ParentRoomType points up and ChildRoomTypes lists the types below; a
        /// null ParentRoomTypeId marks a top-level type.
        /// </summary>
        [DataMember]
        public long? ParentRoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType ParentRoomType { get; set; }

        [DataMember]
        public virtual List<RoomType> ChildRoomTypes { get; set; }

        [DataMember]
        public RoomTypeStructure Structure { get; set; }

        [DataMember]
        public int ThisComponentCount { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Here the guest counts are required ints, while Room keeps its own nullable
        /// StandardGuestCount and MaxGuestCount.
        /// </summary>
        [DataMember]
        public int StandardGuestCount { get; set; }

        [DataMember]
        public int MaxGuestCount { get; set; }

        [DataMember]
        public decimal? BaseArea { get; set; }

        [DataMember]
        public bool AllowOverbooking { get; set; }

        [DataMember]
        public bool CanHaveRepairRequest { get; set; }

        [DataMember]
        public string RevenueManagementGroup { get; set; }

        [DataMember]
        public string SharedLockCode { get; set; }

        /// <summary>
        /// The three cleaning ids are bare nullable ids with no navigation property on this class.
        /// </summary>
        [DataMember]
        public long? ArrivalCleaningId { get; set; }

        [DataMember]
        public long? DepartureCleaningId { get; set; }

        [DataMember]
        public long? JointCleaningId { get; set; }

        [DataMember]
        public bool HasCleaningSchedule { get; set; }

        /// <summary>
        /// The intervals are nullable, so a type can have no dry or spring cleaning interval set;
        /// Room keeps the matching DryCleanDate and SpringCleanDate.
        /// </summary>
        [DataMember]
        public int? DryCleaningInterval { get; set; }

        [DataMember]
        public int? SpringCleaningInterval { get; set; }

        /// <summary>
        /// Number of rooms of the type, filled in by the repository.
        /// </summary>
        [DataMember]
        [NotMapped]
        public int RoomCount { get; set; }

        [DataMember]
        public virtual List<Room> Rooms { get; set; }

        [DataMember]
        public virtual List<RoomTypeAvailableCleaning> AvailableCleanings { get; set; }

        [DataMember]
        public virtual List<RoomTypeCyclicCleaning> CyclicCleanings { get; set; }

        [DataMember]
        public virtual List<RoomTypeAccessArea> AccessAreas { get; set; }

        [DataMember]
        public virtual List<RoomTypeEquipment> RoomTypeEquipments { get; set; }

        [DataMember]
        public virtual List<RoomTypeSeating> Seatings { get; set; }

        [DataMember]
        public virtual List<RateApplicableRoomType> UsedInRateApplicableRoomTypes { get; set; }

        [DataMember]
        public virtual List<RateVariantMatrixRow> UsedInRateVariantMatrixRows { get; set; }

        [DataMember]
        public virtual List<QuotaItem> UsedInGroupBookingItems { get; set; }

        [DataMember]
        public virtual List<ReservationKeyCard> KeyCards { get; set; }
    }
}
