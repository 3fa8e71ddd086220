/*
 * Projects one resource's availability items onto a list of date ranges and then merges
 * neighbouring results whose figures match. Project builds one AvailabilityItemAggregator per
 * target range, feeds it every row item that overlaps that range, and takes its EndAggregation
 * result. The two compact methods walk their input in the order given and compare each item only
 * with the last merged entry. A matching item extends that entry's end date to its own end. Ranges
 * are cloned before storing, so stretching a merged range never alters the input items.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    public class AvailabilityInfoProjector
    {
        /// <summary>
        /// The result has exactly one entry per date range, in dateRanges order. A range that no
        /// item overlaps still gets an entry, from an aggregator that received nothing. The
        /// optimistic flag is passed unchanged to every aggregator.
        /// </summary>
        public static List<AvailabilityInformationItem> Project(ICollection<DateRange> dateRanges, AvailabilityRow availabilityRow, bool optimistic = false)
        {
            var result = new List<AvailabilityInformationItem>(dateRanges.Count);

            foreach (var dateRange in dateRanges)
            {
                // A new aggregator per range keeps counts from leaking between ranges.
                var aggregator = new AvailabilityItemAggregator(dateRange, optimistic);
                foreach (var item in availabilityRow.Items)
                {
                    // Every item is tested against every range, so an item spanning two ranges
                    // contributes to both.
                    if (item.DateRange.OverlapsWith(dateRange))
                    {
                        aggregator.Add(item);
                    }
                }

                result.Add(aggregator.EndAggregation());
            }
            return result;
        }

        /// <summary>
        /// Merges runs of consecutive items with the same free count (TotalAvailableCount minus
        /// TotalOccupied). For example, single days with free counts 3, 3, 1 become two entries:
        /// days one to two with 3, and day three with 1. Empty input gives an empty list, and gaps
        /// between ranges are not checked.
        /// </summary>
        public static List<AvailabilityInformationShortItem> CompactByAvailability(IEnumerable<AvailabilityInformationItem> items)
        {
            var result = new List<AvailabilityInformationShortItem>();

            foreach (var item in items)
            {
                // The clone is what gets stretched at the merge step, leaving the input item's
                // range untouched.
                var range = item.DateRange.Clone();
                var availableCount = item.TotalAvailableCount - item.TotalOccupied;

                if (result.Count == 0)
                {
                    result.Add(new AvailabilityInformationShortItem(range, availableCount));
                }
                else
                {
                    var last = result[result.Count - 1];
                    if (availableCount == last.AvailableCount)
                    {
                        last.DateRange.DateTimeTo = range.DateTimeTo;
                    }
                    else
                    {
                        result.Add(new AvailabilityInformationShortItem(range, availableCount));
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Merges consecutive items that AvailabilityInformationItemComparer calls equal; that
        /// comparer ignores DateRange. A merged entry keeps the first item's counters. Because it
        /// is built with the copy constructor, its OccupationItems and OccupiedRooms stay null.
        /// </summary>
        public static List<AvailabilityInformationItem> Compact(IEnumerable<AvailabilityInformationItem> items)
        {
            var result = new List<AvailabilityInformationItem>();

            foreach (var item in items)
            {
                var range = item.DateRange.Clone();

                if (result.Count == 0)
                {
                    result.Add(new AvailabilityInformationItem(item) { DateRange = range });
                }
                else
                {
                    var last = result[result.Count - 1];
                    if (AvailabilityInformationItem.AvailabilityInformationItemComparer.Equals(item, last))
                    {
                        last.DateRange.DateTimeTo = range.DateTimeTo;
                    }
                    else
                    {
                        result.Add(new AvailabilityInformationItem(item) { DateRange = range });
                    }
                }
            }

            return result;
        }
    }
}
