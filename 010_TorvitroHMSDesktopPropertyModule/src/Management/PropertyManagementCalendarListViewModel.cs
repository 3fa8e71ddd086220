/*
 * Connects the revenue management service to the list base. GetAllTask loads the entries and
 * BuildViewModel wraps each one. CreateModel makes new entries bound to the current property, and
 * SaveTask sends the whole managed collection in one call.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Management
{
    /// <summary>
    /// Manager calendar of the current property: its entries for a year from the current business
    /// date, saved back as one list.
    /// </summary>
    public class PropertyManagementCalendarListViewModel : ListViewModelCollection<PropertyManagementCalendarViewModel, PropertyManagementCalendar>
    {
        private readonly IRevenueManagementServiceAsync _revenueManagementService;

        public PropertyManagementCalendarListViewModel(IRevenueManagementServiceAsync revenueManagementService, ViewModelContext context)
            : base(context)
        {
            _revenueManagementService = revenueManagementService;
        }

        protected override Operation<List<PropertyManagementCalendar>> GetAllTask()
        {
            // The range runs from the business date to the same day a year later using AddYears.
            // For example, a business date of 29 February ends on 28 February of the next year.
            return new Operation<List<PropertyManagementCalendar>>("Loading manager calendar".Loc(),
                _revenueManagementService.GetPropertyManagementCalendarAsync(new PropertyManagementCalendarFilter
                {
                    PropertyId = Context.CurrentProperty.Id,
                    DateRange = new DateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddYears(1))
                }));
        }

        protected override Operation<List<PropertyManagementCalendar>> SaveTask()
        {
            // Every entry in ManagedCollection is sent, changed or not, copied into a new list by
            // ToList.
            return new Operation<List<PropertyManagementCalendar>>("Saving manager calendar".Loc(),
                _revenueManagementService.SavePropertyManagementCalendarAsync(ManagedCollection.ToList()), true);
        }

        protected override PropertyManagementCalendarViewModel BuildViewModel(PropertyManagementCalendar model)
        {
            return new PropertyManagementCalendarViewModel(model, Context);
        }

        protected override PropertyManagementCalendar CreateModel()
        {
            // New entries take the current property's id, so they belong to the same property as
            // the loaded ones.
            return new PropertyManagementCalendar { PropertyId = Context.CurrentProperty.Id };
        }
    }
}
