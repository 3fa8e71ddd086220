/*
 * Availability matrix labelled "Room type" that serves as its own row factory. Every row the base
 * matrix builds becomes a block row view model.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class BlockAvailabilityMatrixViewModel : AvailabilityMatrixViewModel, IAvailabilityRowFactory
    {
        public BlockAvailabilityMatrixViewModel(ViewModelContext context, DiscreteAvailabilityModel availabilityMatrixModel, DateRange highlightDateRange, int requiredRoomsCount, bool quotaMode = false, long[] roomTypeIds = null)
            : base(Loc("Room type"), context, availabilityMatrixModel, highlightDateRange, requiredRoomsCount, quotaMode, roomTypeIds)
        {
            // Pointing RowFactory at this instance sends the base class's row creation through the
            // explicit interface method below.
            RowFactory = this;
        }

        AvailabilityRowViewModel IAvailabilityRowFactory.BuildRowViewModel(AvailabilityRow row)
        {
            // Rows get the matrix's date ranges but no selected range, zero required rooms and
            // quota mode off, whatever values were given to this constructor.
            return new BlockAvailabilityRoomTypeRowViewModel(row, Context.Dictionaries, this.Model.DateRanges, null, 0, false);
        }
    }
}
