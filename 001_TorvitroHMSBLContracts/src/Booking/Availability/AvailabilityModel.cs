/*
 * Data contracts for availability grids: one row per resource (room type, quota or service)
 * holding one item of occupation counters per date range. DiscreteAvailabilityModel re-projects
 * another model's rows onto ranges produced by splitting a period into intervals. It does this
 * through AvailabilityInfoProjector.Project, then optionally keeps only chosen resources. Items
 * carry a value comparer that ignores their date range, which lets the projector merge
 * neighbouring items with equal figures. ResourceAvailabilityChangeInfo identifies a property,
 * optional quota, resource type and range whose availability changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability.Details;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    /// <summary>
    /// Wraps a source model and exposes its rows resampled onto interval-sized date ranges.
    /// </summary>
    public class DiscreteAvailabilityModel : AvailabilityModel
    {
        public DateInterval Interval { get; set; }
        public DateRange DateRange { get; set; }
        public DateRange[] DateRanges { get; set; }
        public AvailabilityModel Model { get; private set; }
        /// <summary>
        /// DateRanges comes from DateRangesHelper.SplitDateRangeByIntervals, using interval and the
        /// optional splitTime. It must be set before the rows are projected, because the projection
        /// reads it.
        /// </summary>
        public DiscreteAvailabilityModel(AvailabilityModel model, DateRange availabilityRange, DateInterval interval, TimeSpan? splitTime, ICollection<long> resourceIds = null, bool optimistic = false)
            : base(model.PropertyId, availabilityRange)
        {
            Model = model;
            Interval = interval;
            DateRange = availabilityRange;
            DateRanges = DateRangesHelper.SplitDateRangeByIntervals(availabilityRange, interval, splitTime);
            // Range is copied from the source model, so it can differ from DateRange, which holds
            // availabilityRange.
            Range = model.Range;

            // Only the first row's type is checked. If it is AvailabilityRowForRoom, all rows are
            // reused without projection and are the same row objects as the source's. An empty
            // model takes the else branch and yields an empty array.
            if (model.Rows.Any() && model.Rows.First() is AvailabilityRowForRoom)
            {
                Rows = model.Rows;
            }
            else
            {
                // Each rebuilt row keeps the source row's Resource and has one item per entry in
                // DateRanges.
                Rows = model.Rows.Select(row => new AvailabilityRow(row.Resource, AvailabilityInfoProjector.Project(DateRanges, row, optimistic).ToArray())).ToArray();
            }

            // A null or empty resourceIds means no filtering; otherwise rows whose ResourceId is
            // not listed are dropped after projection.
            if (resourceIds != null && resourceIds.Any())
            {
                Rows = Rows.Where(r => resourceIds.Contains(r.Resource.ResourceId)).ToArray();
            }
        }
    }

    /// <summary>
    /// The KnownType attribute lets the data contract serializer handle AvailabilityRowForRoom
    /// instances sent where an AvailabilityRow is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AvailabilityRowForRoom))]
    public class AvailabilityRow
    {
        [DataMember]
        public AvailabilityResource Resource { get; private set; }
        [DataMember]
        public AvailabilityInformationItem[] Items { get; private set; }
        public AvailabilityRow(AvailabilityResource resource, AvailabilityInformationItem[] items)
        {
            Resource = resource;
            Items = items;
        }
        public override string ToString()
        {
            // The null-conditional operators let ToString work when Items is null.
            return string.Format("Resource: {0}; Items count: {1}; First item: {2}", Resource, Items?.Length, Items?.FirstOrDefault());
        }

        /// <summary>
        /// True only when every item has a positive FreeCount; an empty Items array gives true,
        /// because All holds vacuously.
        /// </summary>
        public bool IsAvailable()
        {
            return Items.All(i => i.FreeCount > 0);
        }
    }

    /// <summary>
    /// Base resource identified by a single id; the KnownType attributes allow the quota and
    /// service subclasses to serialize in its place.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AvailabilityQuotaResource))]
    [KnownType(typeof(AvailabilityServiceResource))]
    public class AvailabilityResource
    {
        [DataMember]
        public long ResourceId { get; set; }

        public AvailabilityResource(long roomTypeId)
        {
            ResourceId = roomTypeId;
        }
    }

    [DataContract]
    public class AvailabilityQuotaResource : AvailabilityResource
    {
        [DataMember]
        public Quota Quota { get; set; }

        public AvailabilityQuotaResource(long roomTypeId, Quota quota)
            : base(roomTypeId)
        {
            Quota = quota;

        }
    }

    [DataContract]
    public class AvailabilityServiceResource : AvailabilityResource
    {
        /// <summary>
        /// The service item id is stored as ResourceId, so resource-id filters treat it like a room
        /// type id.
        /// </summary>
        public AvailabilityServiceResource(long serviceItemId)
            : base(serviceItemId)
        {
        }
    }

    [DataContract]
    public class AvailabilityInformationItem
    {
        /// <summary>
        /// Deep-copies the date range and counters, with both block counters allowed to be null.
        /// OccupationItems and OccupiedRooms are not copied and remain null.
        /// </summary>
        public AvailabilityInformationItem(AvailabilityInformationItem other)
        {
            DateRange = other.DateRange.Clone();
            InBlocks = other.InBlocks?.Clone();
            InSoftBlocks = other.InSoftBlocks?.Clone();
            Reservations = other.Reservations.Clone();
            RepairedOoo = other.RepairedOoo;
            RepairedOoi = other.RepairedOoi;
            TotalOccupied = other.TotalOccupied;
            TotalAvailableCount = other.TotalAvailableCount;
            OverbookingLimit = other.OverbookingLimit;
            FreeForMen = other.FreeForMen;
            FreeForWoman = other.FreeForWoman;
        }

        /// <summary>
        /// A null dateRange throws ArgumentNullException; every counter except the total starts at
        /// zero.
        /// </summary>
        public AvailabilityInformationItem(DateRange dateRange, int totalAvailable)
        {
            DateRange = dateRange ?? throw new ArgumentNullException("dateRange");
            TotalAvailableCount = totalAvailable;
        }

        /// <summary>
        /// InSoftBlocks, FreeForMen and FreeForWoman are not set here and stay null or zero.
        /// </summary>
        public AvailabilityInformationItem(DateRange dateRange, BlocksOccupationCounters inBlocks, ReservationOccupationCounters reservations, int repairedOoo, int repairedOoi, int totalOccupied, int totalAvailableCount, int overbookingLimit)
            : this(dateRange, totalAvailableCount)
        {
            InBlocks = inBlocks;
            Reservations = reservations;
            RepairedOoo = repairedOoo;
            RepairedOoi = repairedOoi;
            TotalOccupied = totalOccupied;
            OverbookingLimit = overbookingLimit;
        }
        [DataMember]
        public DateRange DateRange { get; set; }
        [DataMember]
        public BlocksOccupationCounters InBlocks { get; set; }
        [DataMember]
        public BlocksOccupationCounters InSoftBlocks { get; set; }
        [DataMember]
        public ReservationOccupationCounters Reservations { get; set; }
        [DataMember]
        public int RepairedOoo { get; set; }
        [DataMember]
        public int RepairedOoi { get; set; }
        [DataMember]
        public int TotalOccupied { get; set; }
        [DataMember]
        public int TotalAvailableCount { get; set; }
        [DataMember]
        public int OverbookingLimit { get; set; }
        [DataMember]
        public int FreeForMen { get; set; }
        [DataMember]
        public int FreeForWoman { get; set; }

        [DataMember]
        public List<OccupationItemDto> OccupationItems { get; set; }

        [DataMember]
        public RoomOccupationDetailedRecord[] OccupiedRooms { get; set; }

        /// <summary>
        /// Ignores OverbookingLimit and can go negative: a total of 10 with 12 occupied gives -2.
        /// </summary>
        public int FreeCount
        {
            get { return TotalAvailableCount - TotalOccupied; }
        }

        public override string ToString()
        {
            return $"{DateRange}: Reservations: {Reservations}; InBlocks: {InBlocks}; Total avail: {TotalAvailableCount}; Occupied: {TotalOccupied}; Overbooking: {OverbookingLimit}; Repaired: {RepairedOoo}";
        }

        /// <summary>
        /// One shared stateless comparer instance serves all callers.
        /// </summary>
        private static readonly IEqualityComparer<AvailabilityInformationItem> AvailabilityInformationItemComparerInstance = new AvailabilityInformationItemEqualityComparer();

        public static IEqualityComparer<AvailabilityInformationItem> AvailabilityInformationItemComparer
        {
            get { return AvailabilityInformationItemComparerInstance; }
        }

        /// <summary>
        /// Compares counters only. DateRange, InSoftBlocks, RepairedOoi, OccupationItems and
        /// OccupiedRooms are ignored, so items for different dates with equal figures are equal.
        /// </summary>
        private sealed class AvailabilityInformationItemEqualityComparer : IEqualityComparer<AvailabilityInformationItem>
        {
            public bool Equals(AvailabilityInformationItem x, AvailabilityInformationItem y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (ReferenceEquals(x, null))
                {
                    return false;
                }

                if (ReferenceEquals(y, null))
                {
                    return false;
                }

                // The runtime types must match exactly, so a subclass instance never equals a base
                // instance.
                if (x.GetType() != y.GetType())
                {
                    return false;
                }

                // The static object.Equals treats two null counter objects as equal and otherwise
                // defers to their own Equals.
                return Equals(x.InBlocks, y.InBlocks) && Equals(x.Reservations, y.Reservations) && x.RepairedOoo == y.RepairedOoo && x.TotalOccupied == y.TotalOccupied && x.TotalAvailableCount == y.TotalAvailableCount && x.OverbookingLimit == y.OverbookingLimit && x.FreeForMen == y.FreeForMen && x.FreeForWoman == y.FreeForWoman;
            }

            /// <summary>
            /// Hashes exactly the fields Equals compares, so equal items get equal hashes. The
            /// unchecked block lets the multiply by 397 wrap on overflow instead of throwing.
            /// </summary>
            public int GetHashCode(AvailabilityInformationItem obj)
            {
                unchecked
                {
                    int hashCode = (obj.InBlocks != null ? obj.InBlocks.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.Reservations != null ? obj.Reservations.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ obj.RepairedOoo;
                    hashCode = (hashCode * 397) ^ obj.TotalOccupied;
                    hashCode = (hashCode * 397) ^ obj.TotalAvailableCount;
                    hashCode = (hashCode * 397) ^ obj.OverbookingLimit;
                    hashCode = (hashCode * 397) ^ obj.FreeForMen;
                    hashCode = (hashCode * 397) ^ obj.FreeForWoman;
                    return hashCode;
                }
            }
        }
    }

    [DataContract]
    public class ResourceAvailabilityChangeInfo
    {
        [DataMember]
        public long PropertyId;
        [DataMember]
        public long? QuotaId;
        [DataMember]
        public long ResourceTypeId;
        [DataMember]
        public DateRange DateRange;

        public ResourceAvailabilityChangeInfo()
        {

        }

        public ResourceAvailabilityChangeInfo(long propertyId, long? quotaId, long roomTypeId, DateRange dateRange)
        {
            PropertyId = propertyId;
            QuotaId = quotaId;
            ResourceTypeId = roomTypeId;
            DateRange = dateRange;
        }

        /// <summary>
        /// RoomTypeId of the matrix becomes ResourceTypeId.
        /// </summary>
        public ResourceAvailabilityChangeInfo(OccupationMatrix entity)
        {
            PropertyId = entity.PropertyId;
            QuotaId = entity.QuotaId;
            ResourceTypeId = entity.RoomTypeId;
            DateRange = entity.DateRange;
        }
    }
}
