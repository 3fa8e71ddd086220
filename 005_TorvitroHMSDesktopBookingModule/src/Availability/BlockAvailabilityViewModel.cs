/*
 * Availability screen titled "Blocks under pickup", built on the room-type availability screen. It
 * defaults to a seven-day range from the property's current date, runs in optimistic mode and asks
 * the service for quota details. Results are shown in a block matrix. It shows no detailed matrix
 * and adds no context commands.
 */
using System.Collections.ObjectModel;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class BlockAvailabilityViewModel : RoomTypeAvailabilityViewModel
    {
        public BlockAvailabilityViewModel(
            IModuleNavigationManager navigationManager,
            ViewModelContext context,
            IAvailabilityServiceAsync availabilityService,
            IReportFactory reportFactory)
            : base(navigationManager, context, availabilityService, reportFactory)
        {
            // The range runs from the property's current business date to seven days later, not
            // from the machine clock.
            DefaultDateRange = new DateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddDays(7));
        }

        /// <summary>
        /// This value is passed to the discrete model built below.
        /// </summary>
        public override bool Optimistic => true;

        public override string DisplayName => Loc("Blocks under pickup");

        /// <summary>
        /// Returning null means no detailed matrix is offered for this screen.
        /// </summary>
        public override AvailabilityMatrixViewModel DetailedAvailability => null;

        protected override AvailabilityMatrixViewModel GetAvailabilityMatrixViewModel(AvailabilityModel model, DateRange dateRange, DateInterval interval, long[] filteredRoomTypeIds)
        {
            var discreteAvailabilityModel = new DiscreteAvailabilityModel(model, dateRange, interval, SplitTime, filteredRoomTypeIds, Optimistic);
            // No highlight range, one required room and the screen's current QuotaMode; room-type
            // filtering is applied only in the discrete model above.
            return new BlockAvailabilityMatrixViewModel(Context, discreteAvailabilityModel, null, 1, QuotaMode);
        }

        protected override AvailabilityForRoomTypeRequest BuildAvailabilityRequest()
        {
            var request = base.BuildAvailabilityRequest();
            // The base request is reused and only its QuotaDetails flag is switched on.
            request.QuotaDetails = true;
            return request;
        }

        /// <summary>
        /// The empty override leaves the context command collection without any entries added here.
        /// </summary>
        protected override void InitializeAvailabilityContextCommands(ObservableCollection<NamedCommand> contextCommands)
        {
            
        }
    }
}
