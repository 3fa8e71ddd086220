/*
 * Availability screen for non-guest rooms. Its resources are only the active room types whose
 * class system code is the lodging code. It charges per night, groups by day and defaults to a
 * two-day range from the property's current date. The split time is zero, and it adds no context
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class LodgingPropertyAvailabilityViewModel : RoomTypeAvailabilityViewModel
    {
        public LodgingPropertyAvailabilityViewModel(
            IModuleNavigationManager navigationManager,
            ViewModelContext context,
            IAvailabilityServiceAsync availabilityService,
            IReportFactory reportFactory
        )
            : base(navigationManager, context, availabilityService, reportFactory)
        {
            // Nightly charging, the short default range and the day interval are all set before
            // the screen is first used.
            StayChargeUnit = StayChargeUnit.Night;
            DefaultDateRange = new DateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddDays(2));
            // SetInterval is used here instead of just storing a value.
            SetInterval(DateInterval.Day);
        }

        public override string DisplayName => Loc("Non-guest room availability");

        protected override IEnumerable<RoomTypeViewModel> GetResources()
        {
            // The filter runs once per call, and ToList gives the caller a fixed snapshot of the
            // matching room types.
            return Context.Dictionaries.RoomType.GetAllActive().Where(rt => rt.RoomTypeClass.SystemCode == RoomTypeClass.SysLodging).ToList();
        }

        /// <summary>
        /// new TimeSpan() is zero, so the split point is midnight.
        /// </summary>
        public override TimeSpan? SplitTime => new TimeSpan();

        protected override void InitializeAvailabilityContextCommands(ObservableCollection<NamedCommand> contextCommands)
        {
        }
    }
}
