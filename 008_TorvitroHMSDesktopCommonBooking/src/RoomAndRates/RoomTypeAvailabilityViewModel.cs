/*
 * Holds a room type with its free and overbooking counts and decides whether that room type may be
 * chosen.
 */
using System.Security.Permissions;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.RoomAndRates
{
    public class RoomTypeAvailabilityViewModel : ViewModel
    {
        public RoomTypeAvailabilityViewModel(RoomTypeViewModel roomType, int? freeCount, int? overbookingCount)
        {
            RoomType = roomType;
            FreeCount = freeCount;
            OverbookingCount = overbookingCount;
        }

        public int? FreeCount { get; }

        public RoomTypeViewModel RoomType { get; }

        public int? OverbookingCount { get; }

        public bool IsAllowed
        {
            get
            {
                var overbookingCount = OverbookingCount ?? 0;
                // Overbooking only counts when the current user holds the Booking_Overbook
                // permission; otherwise it is treated as 0.
                if (!TorvitroPermission.Booking_Overbook.IsPermissionAllowed(null))
                    overbookingCount = 0;

                // House-use room types are allowed regardless of counts.
                if (RoomType.IsHouseUse)
                    return true;

                // Null counts act as 0; e.g. 0 free and 2 overbooking gives true with the
                // permission and false without it.
                return ((FreeCount ?? 0) + overbookingCount) > 0;
            }
        }
    }
}
