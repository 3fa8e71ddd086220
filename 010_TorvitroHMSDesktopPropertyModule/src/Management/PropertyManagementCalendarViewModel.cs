/*
 * Wraps one calendar entity so the list view model can show and edit it.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.PropertyModule.Management
{
    /// <summary>
    /// One entry of the manager calendar.
    /// </summary>
    public class PropertyManagementCalendarViewModel : ContextAwareViewModel<PropertyManagementCalendar>
    {
        public PropertyManagementCalendarViewModel(PropertyManagementCalendar model, ViewModelContext context)
            : base(context)
        {
            // The entity is handed to the base only after the base constructor has taken the
            // context.
            UpdateModel(model);
        }
    }
}
