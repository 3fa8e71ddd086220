/*
 * Orders cleaning types for one room type. A spring clean comes first and a dry clean last.
 * Otherwise the room type's joint cleaning and departure cleaning go before the others, its
 * arrival cleaning goes after them, and remaining types fall back to SortOrder. The id-based
 * comparer applies the same rules to raw ids, with the dry and spring clean ids passed in, and
 * returns 0 when no rule matches.
 */
using System.Collections.Generic;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Cleaning
{
    public class CleaningTypeComparer : IComparer<CleaningType>
    {
        private readonly RoomType _roomType;

        public CleaningTypeComparer(RoomType roomType)
        {
            _roomType = roomType;
        }

        public int Compare(CleaningType x, CleaningType y)
        {
            // Nulls sort after every non-null type, and two nulls are equal.
            if (x == null && y == null) return 0;
            if (x == null) return 1;
            if (y == null) return -1;
            if (x.Id == y.Id) return 0;
            // Rule order sets precedence: spring clean is checked before dry clean, so a spring
            // clean against a dry clean returns -1 before the dry clean rule is reached.
            if (x.SystemCode == CleaningType.SysSpringClean) return -1;
            if (y.SystemCode == CleaningType.SysSpringClean) return 1;
            if (x.SystemCode == CleaningType.SysDryClean) return 1;
            if (y.SystemCode == CleaningType.SysDryClean) return -1;
            if (x.Id == _roomType.JointCleaningId) return -1;
            if (y.Id == _roomType.JointCleaningId) return 1;
            if (x.Id == _roomType.DepartureCleaningId) return -1;
            if (y.Id == _roomType.DepartureCleaningId) return 1;
            if (x.Id == _roomType.ArrivalCleaningId) return 1;
            if (y.Id == _roomType.ArrivalCleaningId) return -1;
            // Fallback by SortOrder: 2 against 5 gives -1; an equal SortOrder with different ids
            // gives 1 in either argument order.
            return x.SortOrder < y.SortOrder ? -1 : 1;
        }
    }

    public class CleaningTypeIdsComparer : IComparer<long>
    {
        private readonly RoomType _roomType;
        private readonly long _dryCleanId;
        private readonly long _springCleanId;

        public CleaningTypeIdsComparer(RoomType roomType, long dryCleanId, long springCleanId)
        {
            _roomType = roomType;
            _dryCleanId = dryCleanId;
            _springCleanId = springCleanId;
        }

        public int Compare(long x, long y)
        {
            if (x == y) return 0;
            if (x == _springCleanId) return -1;
            if (y == _springCleanId) return 1;
            if (x == _dryCleanId) return 1;
            if (y == _dryCleanId) return -1;
            if (x == _roomType.JointCleaningId) return -1;
            if (y == _roomType.JointCleaningId) return 1;
            if (x == _roomType.DepartureCleaningId) return -1;
            if (y == _roomType.DepartureCleaningId) return 1;
            if (x == _roomType.ArrivalCleaningId) return 1;
            if (y == _roomType.ArrivalCleaningId) return -1;
            // Ids that no rule singles out compare as equal.
            return 0;
        }
    }
}
