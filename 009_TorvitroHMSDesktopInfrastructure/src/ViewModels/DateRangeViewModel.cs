/*
 * Wraps a DateRange model for binding. Each date setter writes straight into the model, raises a
 * change notification for that property, and then calls the optional callback given at
 * construction. The display strings declare which dates they depend on, so they are refreshed
 * whenever a bound date changes. Date text comes from the shared DateTimeFormatter.
 */
using System;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    public class DateRangeViewModel : ViewModel<DateRange>
    {
        private readonly Action _changeListener;

        public DateRangeViewModel(DateRange range, Action changeListener = null)
        {
            // A null range is rejected here because every getter reads Model directly.
            if (range == null)
                throw new ArgumentNullException("range");

            UpdateModel(range);
            _changeListener = changeListener;
        }

        protected virtual void OnDateChanged()
        {
            _changeListener?.Invoke();
        }

        public DateTime DateTimeFrom
        {
            get { return Model.DateTimeFrom; }
            set
            {
                // Assigning the value already held returns early, so neither the notification nor
                // the callback fires.
                if (Model.DateTimeFrom == value)
                    return;

                Model.DateTimeFrom = value;
                OnPropertyChanged("DateTimeFrom");
                // The callback runs after the model is updated, so a listener that reads
                // DateTimeFrom sees the new value.
                OnDateChanged();
            }
        }

        public DateTime DateTimeTo
        {
            get { return Model.DateTimeTo; }
            set
            {
                if (Model.DateTimeTo == value)
                    return;

                Model.DateTimeTo = value;
                OnPropertyChanged("DateTimeTo");
                OnDateChanged();
            }
        }

        [AffectedByProperties("DateTimeFrom", "DateTimeTo")]
        public string DatesStr => ToString();

        /// <summary>
        /// Shows times only, in 24-hour form: a range from 14:00 to 12:00 the next day shows as
        /// "14:00 / 12:00", without the dates.
        /// </summary>
        [AffectedByProperties("DateTimeFrom", "DateTimeTo")]
        public string TimeStr => $"{DateTimeFrom:HH:mm} / {DateTimeTo:HH:mm}";

        [AffectedByProperties("DateTimeFrom")]
        public string TimeFromStr => $"{DateTimeFrom:HH:mm}";

        [AffectedByProperties("DateTimeTo")]
        public string TimeToStr => $"{DateTimeTo:HH:mm}";

        [AffectedByProperties("DateTimeFrom", "DateTimeTo")]
        public string DateTimeSpan => DateTimeFormatter.GetDateTimeSpan(Model.DateTimeFrom, Model.DateTimeTo);

        public override string ToString() => DateTimeFormatter.GetDateSpan(Model.DateTimeFrom, Model.DateTimeTo);
    }
}
