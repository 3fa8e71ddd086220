/*
 * Folds a series of availability items for one date range into a single summary item. The
 * constructor seeds one shared AvailabilityInformationItem with extreme starting values. Each Add
 * call then merges one item into it, taking the larger value for occupancy counters and the
 * smaller for free and limit counters. EndAggregation is called once at the end; it turns starting
 * values that no item ever replaced into zero and drops duplicate occupation entries. The
 * optimistic flag switches only the total available count between minimum and maximum.
 */
namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Torvitro.HMS.Entities.Availability;
    using Torvitro.HMS.Entities.Shared;

    public class AvailabilityItemAggregator
    {
        /// <summary>
        /// Read on every Add to pick Max or Min for TotalAvailableCount: items with 5 and 3
        /// available give 3 when false and 5 when true.
        /// </summary>
        private readonly bool _optimistic;

        /// <summary>
        /// The single mutable result. Add updates it in place and EndAggregation returns this same
        /// instance, so later Add calls would change an item already handed out.
        /// </summary>
        private readonly AvailabilityInformationItem _aggregate;

        /// <summary>
        /// Each counter starts at the value that loses its first comparison: int.MinValue for
        /// maxima and int.MaxValue for minima. OverbookingLimit is a minimum, so the constructor's
        /// last argument starts it at MaxValue. Optimistic mode takes the largest
        /// available count rather than the smallest.
        /// </summary>
        public AvailabilityItemAggregator(DateRange dateRange, bool optimistic)
        {
            _optimistic = optimistic;
            _aggregate = new AvailabilityInformationItem(dateRange, new BlocksOccupationCounters(int.MinValue, int.MinValue), new ReservationOccupationCounters(int.MinValue, int.MinValue, int.MinValue), int.MinValue, int.MinValue, int.MinValue, optimistic ? int.MinValue : int.MaxValue, int.MaxValue)
                                            {
                                                InSoftBlocks = new BlocksOccupationCounters(int.MinValue, int.MinValue), 
                                                FreeForMen = int.MaxValue, 
                                                FreeForWoman = int.MaxValue
                                            };
        }

        public void Add(AvailabilityInformationItem item)
        {
            // Null counter groups on the incoming item are skipped by the helpers, which leaves
            // the aggregate's values for that group untouched.
            AddBlocksAggregate(_aggregate.InBlocks, item.InBlocks);
            AddBlocksAggregate(_aggregate.InSoftBlocks, item.InSoftBlocks);
            AddReservationAggregate(_aggregate.Reservations, item.Reservations);
            _aggregate.OverbookingLimit = Math.Min(_aggregate.OverbookingLimit, item.OverbookingLimit);
            _aggregate.RepairedOoo = Math.Max(_aggregate.RepairedOoo, item.RepairedOoo);
            _aggregate.RepairedOoi = Math.Max(_aggregate.RepairedOoi, item.RepairedOoi);
            // Free counts take the minimum, so the summary shows what stays free across every
            // item: 4, 2 and 6 give 2.
            _aggregate.FreeForMen = Math.Min(_aggregate.FreeForMen, item.FreeForMen);
            _aggregate.FreeForWoman = Math.Min(_aggregate.FreeForWoman, item.FreeForWoman);
            _aggregate.TotalAvailableCount = _optimistic ? Math.Max(_aggregate.TotalAvailableCount, item.TotalAvailableCount) : Math.Min(_aggregate.TotalAvailableCount, item.TotalAvailableCount);
            _aggregate.TotalOccupied = Math.Max(_aggregate.TotalOccupied, item.TotalOccupied);

            // The list is created lazily, so the result keeps a null OccupationItems when no item
            // carried any. Entries are appended with duplicates, which EndAggregation removes.
            if (item.OccupationItems != null)
            {
                if (_aggregate.OccupationItems == null)
                {
                    _aggregate.OccupationItems = new List<OccupationItemDto>();
                }

                _aggregate.OccupationItems.AddRange(item.OccupationItems);
            }
        }

        public AvailabilityInformationItem EndAggregation()
        {
            // Each check turns a counter still at its starting extreme into 0. That happens when
            // Add was never called, or when every item supplied a null group or the same extreme.
            // A real value equal to int.MaxValue or int.MinValue is also reset.
            if (BorderValue(_aggregate.OverbookingLimit))
            {
                _aggregate.OverbookingLimit = 0;
            }
            if (BorderValue(_aggregate.TotalAvailableCount))
            {
                _aggregate.TotalAvailableCount = 0;
            }
            if (BorderValue(_aggregate.TotalOccupied))
            {
                _aggregate.TotalOccupied = 0;
            }
            if (BorderValue(_aggregate.InBlocks.Total)) 
            {
                _aggregate.InBlocks.Total = 0;
            }

            if (BorderValue(_aggregate.InBlocks.Reserved))
            {
                _aggregate.InBlocks.Reserved = 0;
            }

            if (BorderValue(_aggregate.InSoftBlocks.Total)) 
            {
                _aggregate.InSoftBlocks.Total = 0;
            }

            if (BorderValue(_aggregate.InSoftBlocks.Reserved))
            {
                _aggregate.InSoftBlocks.Reserved = 0;
            }

            if (BorderValue(_aggregate.Reservations.Guaranteed))
            {
                _aggregate.Reservations.Guaranteed = 0;
            }

            if (BorderValue(_aggregate.Reservations.Total))
            {
                _aggregate.Reservations.Total = 0;
            }

            if (BorderValue(_aggregate.Reservations.WaitList))
            {
                _aggregate.Reservations.WaitList = 0;
            }

            if (BorderValue(_aggregate.FreeForMen))
            {
                _aggregate.FreeForMen = 0;
            }

            if (BorderValue(_aggregate.FreeForWoman))
            {
                _aggregate.FreeForWoman = 0;
            }

            if (_aggregate.OccupationItems != null)
            {
                // Distinct relies on OccupationItemDto's equality members, so without overrides
                // only repeated references are removed.
                _aggregate.OccupationItems = _aggregate.OccupationItems.Distinct().ToList();
            }

            return _aggregate;
        }

        /// <summary>
        /// Takes the per-field maximum; a null source leaves the aggregate unchanged.
        /// </summary>
        private void AddReservationAggregate(ReservationOccupationCounters aggregate, ReservationOccupationCounters source)
        {
            if (source != null)
            {
                aggregate.Total = Math.Max(aggregate.Total, source.Total);
                aggregate.Guaranteed = Math.Max(aggregate.Guaranteed, source.Guaranteed);
                aggregate.WaitList = Math.Max(aggregate.WaitList, source.WaitList);
            }
        }

        private void AddBlocksAggregate(BlocksOccupationCounters aggregate, BlocksOccupationCounters source)
        {
            if (source != null)
            {
                aggregate.Reserved = Math.Max(aggregate.Reserved, source.Reserved);
                aggregate.Total = Math.Max(aggregate.Total, source.Total);
            }
        }

        /// <summary>
        /// True for either extreme the constructor uses as a starting value.
        /// </summary>
        private bool BorderValue(int value)
        {
            return value == int.MaxValue || value == int.MinValue;
        }
    }
}
