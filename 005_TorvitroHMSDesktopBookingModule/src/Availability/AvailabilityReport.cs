/*
 * Turns one room-type availability row into printable report records, one per item in the row.
 * Each record copies the row's room-type code, name and component/composite flags, the item's date
 * range, the guest place counts and a printable wrapper of the item's model. Setters are private,
 * so records are filled only by the object initializer in the static factory.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Available;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class AvailabilityReport
    {
        public AvailabilityReport()
        {
            
        }

        public static AvailabilityReport[] GetAvailabilityReports(AvailabilityRowForRoomTypeViewModel availabilityRow)
        {
            // A null row, null item list or empty list all yield an empty array rather than null,
            // so callers can always iterate the result.
            if (availabilityRow?.Items?.Any() != true)
                return new AvailabilityReport[0];

            return availabilityRow.Items.Select(i => new AvailabilityReport
            {
                RoomTypeCode = availabilityRow.RoomType?.Code,
                RoomTypeName = availabilityRow.RoomType?.Name,
                IsComponent = availabilityRow.RoomType?.IsComponent ?? false,
                IsComposite = availabilityRow.RoomType?.IsComposite ?? false,
                DateRangeFrom = i.DateRange.DateTimeFrom,
                DateRangeTo = i.DateRange.DateTimeTo,
                MainPlacesCount = availabilityRow.RoomType?.Model.StandardGuestCount??1,
                ExtraPlacesCount = availabilityRow.RoomType?.Model.MaxGuestCount - availabilityRow.RoomType?.Model.StandardGuestCount ?? 0,
                AvailabilityInformation = new PrintableAvailabilityModel(i.Model)
            }).ToArray();
        }

        public bool IsComponent { get; private set; }
        public bool IsComposite { get; private set; }

        public string RoomTypeCode { get; private set; }
        public string RoomTypeName { get; private set; }
        public DateTime DateRangeFrom { get; private set; }
        public DateTime DateRangeTo { get; private set; }
        public int MainPlacesCount { get; private set; }
        public int ExtraPlacesCount { get; private set; }

        public PrintableAvailabilityModel AvailabilityInformation { get; private set; }
    }
}
