/*
 * Wraps one PropertyCalendar entity for binding. Each property reads from Model, and each setter
 * writes back to it, raising a change notice only when the value really differs. The entity holds
 * its dates as one DateRange, so the two date properties rebuild that range instead of editing one
 * end.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    /// <summary>
    /// One property calendar entry: a date range marked with a day type or a season code, for one
    /// room type or (with no room type) for all of them.
    /// </summary>
    public class PropertyCalendarViewModel : ContextAwareViewModel<PropertyCalendar>
    {
        public PropertyCalendarViewModel(ViewModelContext context, PropertyCalendar model)
            : base(context)
        {
            // The entity is handed to UpdateModel inside the constructor, before any binding can
            // read the properties below through Model.
            UpdateModel(model);
        }

        public long PropertyId
        {
            get { return Model.PropertyId; }
            set
            {
                if (Model.PropertyId == value)
                    return;
                Model.PropertyId = value;
                OnPropertyChanged();
            }
        }

        public long? CreatedUserId
        {
            get { return Model.CreatedUserId; }
            set
            {
                // Nullable ids compare by lifted equality, so setting null when the id is already
                // null counts as no change and raises nothing.
                if (Model.CreatedUserId == value)
                    return;
                Model.CreatedUserId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only, and never announced through OnPropertyChanged here.
        /// </summary>
        public DateTime CreatedDate => Model.CreatedDate;

        public DateTime StartDate
        {
            get { return Model.Range.DateTimeFrom; }
            set
            {
                if (Model.Range.DateTimeFrom == value)
                    return;
                // Only the start is swapped and the stored end is carried over. For a range A to
                // B, setting StartDate to C stores DateRange(C, B).
                Model.Range = new DateRange(value, Model.Range.DateTimeTo);
                OnPropertyChanged();
            }
        }

        public DateTime EndDate
        {
            get { return Model.Range.DateTimeTo; }
            set
            {
                if (Model.Range.DateTimeTo == value)
                    return;
                // Mirror of StartDate: the stored start is kept, so a range A to B with EndDate
                // set to D becomes DateRange(A, D).
                Model.Range = new DateRange(Model.Range.DateTimeFrom, value);
                OnPropertyChanged();
            }
        }

        public long? DayTypeId
        {
            get { return Model.DayTypeId; }
            set
            {
                if (Model.DayTypeId == value)
                    return;
                Model.DayTypeId = value;
                OnPropertyChanged();
            }
        }

        public long? SeasonCodeId
        {
            get { return Model.SeasonCodeId; }
            set
            {
                if (Model.SeasonCodeId == value)
                    return;
                Model.SeasonCodeId = value;
                OnPropertyChanged();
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
                OnPropertyChanged();
            }
        }
    }
}
