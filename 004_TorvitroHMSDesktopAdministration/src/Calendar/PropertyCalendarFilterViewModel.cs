/*
 * Backs the property calendar search filter with a view model whose three properties read and
 * write fields of a PropertyCalendarFilter created in the constructor. Each setter changes the
 * model only when the value differs, then raises its PropertyChanged notification.
 */
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    public sealed class PropertyCalendarFilterViewModel :
        ViewModel<PropertyCalendarFilter>, ISearchFilterViewModel
    {
        public PropertyCalendarFilterViewModel(ViewModelContext context)
        {
            var model = new PropertyCalendarFilter();
            Context = context;
            // UpdateModel has to run before any property is read, because every accessor goes
            // through Model.
            UpdateModel(model);
        }

        public ViewModelContext Context { get; }

        [UiAspect]
        public long? PropertyId
        {
            get => Model.PropertyId;

            set
            {
                if (Model.PropertyId == value)
                    return;

                Model.PropertyId = value;

                OnPropertyChanged(nameof(PropertyId));
            }
        }       

        public bool? FilterByDayType
        {
            get => Model.FilterByDayType;

            set
            {
                if (Model.FilterByDayType == value)
                    return;

                Model.FilterByDayType = value;

                OnPropertyChanged(nameof(FilterByDayType));
            }
        }

        public long? RoomTypeId
        {
            get { return Model.RoomTypeId; }
            set
            {
                if (Model.RoomTypeId == value)
                    return;

                Model.RoomTypeId = value;
                OnPropertyChanged(nameof(RoomTypeId));
            }
        }

        /// <summary>
        /// Restores the defaults: the property filter comes from the security context's current
        /// property, and the day type and room type filters are set to null.
        /// </summary>
        public void ResetFilter()
        {
            PropertyId = Context.SecurityContext.CurrentPropertyId;
            FilterByDayType = null;
            RoomTypeId = null;
        }
    }
}
