/*
 * Wraps an OpenDateRange whose bounds may be null, for binding. Each setter writes to the model,
 * raises a property notification and then raises the DateChanged event. The time strings are
 * refreshed through their declared dependencies.
 */
using System;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	public class OpenDateRangeViewModel : ViewModel<OpenDateRange>
	{
		public OpenDateRangeViewModel(OpenDateRange range)
		{
			UpdateModel(range);
		}

		public event EventHandler DateChanged;

		protected virtual void OnDateChanged()
		{
			DateChanged?.Invoke(this, EventArgs.Empty);
		}

		public DateTime? DateTimeFrom
		{
			get { return Model.DateTimeFrom; }
			set
			{
				// This is a nullable comparison, so null equals null: clearing a bound that is
				// already open raises nothing.
				if (Model.DateTimeFrom == value)
					return;

				Model.DateTimeFrom = value;
				OnPropertyChanged("DateTimeFrom");
                OnDateChanged();
			}
		}

        public DateTime? DateTimeTo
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
        /// A null bound formats as an empty string, so an open start with an end at 18:00 shows as
        /// " / 18:00".
        /// </summary>
        [AffectedByProperties("DateTimeFrom", "DateTimeTo")] 
        public string TimeStr => $"{DateTimeFrom:HH:mm} / {DateTimeTo:HH:mm}";

        [AffectedByProperties("DateTimeFrom")]
        public string TimeFromStr => $"{DateTimeFrom:HH:mm}";

        [AffectedByProperties("DateTimeTo")]
        public string TimeToStr => $"{DateTimeTo:HH:mm}";
    }
}
