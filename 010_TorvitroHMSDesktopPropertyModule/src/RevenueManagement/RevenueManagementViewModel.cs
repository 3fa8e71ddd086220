/*
 * Starts loading the load segments through the task manager in the constructor, and fills Segments
 * when the call returns. Until then Segments is null. If the load fails, the error goes to the
 * context's exception handler and Segments stays unset.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.RevenueManagement;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.RevenueManagement
{
    /// <summary>
    /// Revenue management of the current property: the load segments of the month from the current
    /// business date, loaded when the section is built.
    /// </summary>
    public class RevenueManagementViewModel : ViewModel
    {
        private PropertyCalendarLoadSegment[] _segments;

        public RevenueManagementViewModel(ViewModelContext context, IRevenueManagementServiceAsync revenueManagementService)
        {
            // The business date is read once, so the month starts from the date that was current
            // when the section was built.
            var currentDate = context.CurrentProperty.CurrentDate;
            // AddMonths clips to the end of the month. For example, a business date of 31 January
            // gives an end of 28 or 29 February.
            context.TaskManager.Execute(new Operation<PropertyCalendarLoadSegment[]>("Loading load segments".Loc(),
                    revenueManagementService.GetLoadSegmentsAsync(new PropertyCalendarLoadSegmentsFilter
                    {
                        PropertyId = context.CurrentProperty.Id,
                        DateRange = new DateRange(currentDate, currentDate.AddMonths(1))
                    })),
                segments => Segments = segments, context.ExceptionHandler);
        }

        public PropertyCalendarLoadSegment[] Segments
        {
            get { return _segments; }
            // Only the load result sets this; raising the change lets the view show the segments
            // once they arrive.
            private set
            {
                _segments = value;
                OnPropertyChanged(nameof(Segments));
            }
        }
    }
}
