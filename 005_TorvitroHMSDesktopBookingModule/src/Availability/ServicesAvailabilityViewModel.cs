/*
 * Availability matrix for service items that have a total quantity, labelled as inventory. Loading
 * asks the availability service for the current property and the selected date range. As the row
 * factory, the class builds service-specific rows from the loaded model, and the matrix hides its
 * header summary.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class ServicesAvailabilityViewModel : PropertyAvailabilityViewModel<ServiceItemViewModel>, IAvailabilityRowFactory
    {
        public ServicesAvailabilityViewModel(IModuleNavigationManager navigationManager, ViewModelContext context, IAvailabilityServiceAsync availabilityService) 
            : base(navigationManager, context, availabilityService) {}

        public override string DisplayName => Loc("Services availability");

        public override string ResourceName => Loc("Inventory");

        public AvailabilityRowViewModel BuildRowViewModel(AvailabilityRow row)
        {
            // Each row gets the dictionaries, plus the model's date ranges, the highlighted range
            // and the required resource count, all read from the current Availability.
            return new AvailabilityRowForServiceViewModel(row, Context.Dictionaries, Availability.Model.DateRanges, Availability.HighlightDateRange, Availability.RequiredResourcesCount);
        }

        protected override AvailabilityMatrixViewModel GetAvailabilityMatrixViewModel(AvailabilityModel model, DateRange dateRange, DateInterval interval, long[] filterResourceIds)
        {
            var matrix = base.GetAvailabilityMatrixViewModel(model, dateRange, interval, filterResourceIds);
            // The header summary is switched off for services, and everything else comes from the
            // base matrix.
            matrix.ShowHeaderSummary = false;
            return matrix;
        }

        protected override Operation<AvailabilityModel> GetLoadOperation()
        {
            // The request covers the current property and the selected range, with null as its
            // third argument.
            var request = new ServiceAvailabilityRequest(Context.CurrentProperty.Id, DateRange.Model.ToDateRange(), null);
            return new Operation<AvailabilityModel>(Loc("Loading availability matrix"), AvailabilityService.GetAvailabilityForServicesAsync(request), false);
        }


        protected override IEnumerable<ServiceItemViewModel> GetResources()
        {
            // Items without a TotalQuantity value are left out of the resources.
            return Context.Dictionaries.ServiceItem.GetAllActive().Where(si => si.Model.TotalQuantity.HasValue);
        }
    }
}
