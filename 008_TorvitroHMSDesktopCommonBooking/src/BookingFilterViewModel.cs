/*
 * Exposes a BookingFilter to the desktop UI as bindable properties. Most properties read and write
 * Model directly, skip the write when the value is unchanged, and call OnPropertyChanged with the
 * property's name. A few convert between UI form and model form: DepartureDateTo is held one day
 * ahead in the model, GuestPhone maps to a one-element array, ExternalIdValue wraps its text in an
 * ExternalIdFilter, and the deposit due dates share an OpenDateRange that is created on the first
 * real write. Statuses and Tags are built lazily and are given callbacks that write back into
 * Model. The constructor starts from an empty filter, and ResetFilter later copies the optional
 * defaults in through the same setters.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Torvitro.HMS.Desktop.Common.Booking
{
    public class BookingFilterViewModel : ContextAwareViewModel<BookingFilter>, ISearchFilterViewModel
    {
        private readonly IClientContext _clientContext;
        /// <summary>
        /// Optional template that only ResetFilter reads. Null means the reset clears fields
        /// instead of restoring a preset. Its values are copied in through the setters and it is
        /// never assigned as Model.
        /// </summary>
        private readonly BookingFilter _defaults;

        /// <summary>
        /// Passes null defaults, so every field that ResetFilter assigns ends up cleared or false.
        /// </summary>
        public BookingFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext) : this(viewModelContext, clientContext, null)
        {
        }

        public BookingFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext, BookingFilter defaults) : 
            base(viewModelContext)
        {
            _clientContext = clientContext;
            _defaults = defaults;

            // Model starts as a blank BookingFilter even when defaults are given. The defaults
            // take effect only when ResetFilter runs.
            var filter = new BookingFilter();
            UpdateModel(filter);
            
        }

        public virtual DateTime? ArrivalDateFrom
        {
            get { return Model.ArrivalDateFrom; }
            set
            {
                // Most setters below repeat this equality guard, so assigning the value already
                // held does not call OnPropertyChanged again.
                if (Model.ArrivalDateFrom == value)
                {
                    return;
                }
                Model.ArrivalDateFrom = value;
                OnPropertyChanged("ArrivalDateFrom");
            }
        }

        public virtual DateTime? ArrivalDateTo
        {
            get { return Model.ArrivalDateTo; }
            set
            {
                if (Model.ArrivalDateTo == value)
                {
                    return;
                }
                Model.ArrivalDateTo = value;
                OnPropertyChanged("ArrivalDateTo");
            }
        }

        public virtual DateTime? DepartureDateFrom
        {
            get { return Model.DepartureDateFrom; }
            set
            {
                if (Model.DepartureDateFrom == value)
                {
                    return;
                }
                Model.DepartureDateFrom = value;
                OnPropertyChanged("DepartureDateFrom");
            }
        }

        public virtual DateTime? DepartureDateTo
        {
            get
            {
                // The model holds the day after the date the user sees. A chosen day D is stored
                // as D plus one day and read back as D, and null passes through unchanged in both
                // directions.
                return Model.DepartureDateTo?.AddDays(-1);
            }
            set
            {
                // The comparison uses the displayed form, so setting the same visible day does
                // nothing.
                if (Model.DepartureDateTo?.AddDays(-1) == value)
                {
                    return;
                }
                Model.DepartureDateTo = value?.AddDays(1);
                OnPropertyChanged("DepartureDateTo");
            }
        }

        public virtual DateTime? CreatedDateFrom
        {
            get { return Model.CreatedDateFrom; }
            set
            {
                if (Model.CreatedDateFrom == value)
                {
                    return;
                }
                Model.CreatedDateFrom = value;
                OnPropertyChanged("CreatedDateFrom");
            }
        }

        public virtual DateTime? CreatedDateTo
        {
            get { return Model.CreatedDateTo; }
            set
            {
                if (Model.CreatedDateTo == value)
                {
                    return;
                }
                Model.CreatedDateTo = value;
                OnPropertyChanged("CreatedDateTo");
            }
        }

        public virtual DateTime? BookingDateFrom
        {
            get { return Model.BookingDateFrom; }
            set
            {
                if (Model.BookingDateFrom == value)
                {
                    return;
                }
                Model.BookingDateFrom = value;
                OnPropertyChanged("BookingDateFrom");
            }
        }

        public virtual DateTime? BookingDateTo
        {
            get { return Model.BookingDateTo; }
            set
            {
                if (Model.BookingDateTo == value)
                {
                    return;
                }
                Model.BookingDateTo = value;
                OnPropertyChanged("BookingDateTo");
            }
        }

        public virtual DateTime? DepositDueDateFrom
        {
            get { return Model.DepositDueDate?.DateTimeFrom; }
            set
            {
                if (Model.DepositDueDate?.DateTimeFrom == value)
                {
                    return;
                }
                // The range is created only on a real change. Writing null while no range exists
                // returns at the guard above, so Model.DepositDueDate stays null.
                if (Model.DepositDueDate == null)
                {
                    Model.DepositDueDate = new OpenDateRange();
                }
                Model.DepositDueDate.DateTimeFrom = value;
                OnPropertyChanged("DepositDueDateFrom");
            }
        }

        public virtual DateTime? DepositDueDateTo
        {
            // Uses the same OpenDateRange as DepositDueDateFrom, and yields null while no range
            // exists.
            get { return Model.DepositDueDate?.DateTimeTo; }
            set
            {
                if (Model.DepositDueDate?.DateTimeTo == value)
                {
                    return;
                }
                if (Model.DepositDueDate == null)
                {
                    Model.DepositDueDate = new OpenDateRange();
                }
                Model.DepositDueDate.DateTimeTo = value;
                OnPropertyChanged("DepositDueDateTo");
            }
        }

        public StayChargeUnit StayChargeUnit
        {
            get { return Model.StayChargeUnit; }
            set
            {
                if (Model.StayChargeUnit == value)
                {
                    return;
                }
                Model.StayChargeUnit = value;
                OnPropertyChanged("StayChargeUnit");
            }
        }

        public string Query
        {
            get { return Model.Query; }
            set
            {
                if (Model.Query == value)
                {
                    return;
                }
                Model.Query = value;
                OnPropertyChanged("Query");
            }
        }
        public string RoomNo
        {
            get
            {
                return Model.RoomNo;
            }
            set
            {
                // Unlike its neighbours, this setter has no equality guard, so every assignment,
                // including the one in ResetFilter, calls OnPropertyChanged.
                Model.RoomNo = value;
                OnPropertyChanged("RoomNo");
            }
        }

        public string FilterDescriptionString
        {
            get
            {
                // Only the two arrival dates are described. With neither set, the result is an
                // empty string.
                var sb = new StringBuilder();
                AppendDescriptionDate(sb, ArrivalDateFrom, "Arrival date from".Loc());
                AppendDescriptionDate(sb, ArrivalDateTo, "Arrival date to".Loc());
                return sb.ToString();
            }
        }

        private StringBuilder AppendDescriptionDate(StringBuilder sb, DateTime? date, string caption)
        {
            if (date == null)
                return sb;

            // The first caption appended is kept as given. Any later caption is lowercased and
            // preceded by a comma, so with both arrival dates set the second caption appears in
            // lower case. Each date follows in dd.MM.yyyy form, and a null date adds nothing.
            if (sb.Length > 0)
                sb.Append(", ").Append(caption.ToLower());
            else
                sb.Append(caption);
            return sb.AppendFormat(" {0:dd.MM.yyyy}", date.Value);
        }

        // Navigation properties
        public IClientContext ClientContext
        {
            get { return _clientContext; }
        }

        // Collections
        private ObservableCollectionEx<ReservationStatus> _statuses;
        public ObservableCollectionEx<ReservationStatus> Statuses
        {
            get
            {
                if (_statuses == null)
                {
                    // Model.Statuses must be non-null before the collection exists, because
                    // StatusAddAction and StatusRemoveAction call Contains on it.
                    if (Model.Statuses == null)
                        Model.Statuses = new ReservationStatus[] { };
                    _statuses = new ObservableCollectionEx<ReservationStatus>(StatusAddAction, StatusRemoveAction);
                    _statuses.FinishInitialization();
                }
                return _statuses;
            }
        }

        private TagsFilterViewModel _tags;
        public TagsFilterViewModel Tags
        {
            // Created on first access. The lambda stores the tag ids it receives into
            // Model.TagIds, and the two entity types are passed through to TagsFilterViewModel as
            // given.
            get { return _tags ?? (_tags = new TagsFilterViewModel(Context, t => Model.TagIds = t, typeof(Reservation), typeof(ReservationGuest))); }
        }

        private string _externalId;
        public string ExternalIdValue
        {
            get { return _externalId; }
            set
            {
                // The raw text is kept in its own field. The model gets null for null or empty
                // text, and otherwise a new ExternalIdFilter holding the text. This setter has no
                // equality guard, so every set notifies.
                _externalId = value;
                if (String.IsNullOrEmpty(_externalId))
                {
                    Model.ExternalId = null;
                }
                else
                {
                    Model.ExternalId = new ExternalIdFilter { Value = value };
                }
                OnPropertyChanged("ExternalIdValue");
            }
        }

        public virtual void ResetFilter()
        {
            try
            {
                // Sets the flag for the whole batch of assignments, and the finally block clears
                // it again even if a setter throws.
                SuppressUpdates(true);
                ArrivalDateFrom = _defaults?.ArrivalDateFrom;
                ArrivalDateTo = _defaults?.ArrivalDateTo;
                BookingDateFrom = _defaults?.BookingDateFrom;
                BookingDateTo = _defaults?.BookingDateTo;
                DepartureDateFrom = _defaults?.DepartureDateFrom;
                // The defaults hold DepartureDateTo in model form, so a day is taken off here and
                // the setter adds it back. For example, a stored default of D plus one day is
                // passed as D, and the model ends up with D plus one day again.
                DepartureDateTo = _defaults?.DepartureDateTo?.AddDays(-1);
                CreatedDateFrom = _defaults?.CreatedDateFrom;
                CreatedDateTo = _defaults?.CreatedDateTo;
                StayChargeUnit = _defaults?.StayChargeUnit;
                // Without defaults, Query becomes an empty string rather than null, and UnpaidOnly
                // and IncludeGuestCompletedVisitsCount become false.
                Query = _defaults != null ? _defaults.Query : String.Empty;
                // Statuses are rebuilt through the collection by clearing it and adding each
                // default status, rather than by assigning Model.Statuses directly.
                Statuses.RemoveAll();
                if (_defaults != null && _defaults.Statuses != null)
                {
                    foreach (var status in _defaults.Statuses)
                        Statuses.Add(status);
                }
                Tags.ResetFilter();
                // ExternalIdValue and GuestPhone are cleared whatever the defaults hold. Limit,
                // KeyCardNo and the deposit due range are not assigned in this method and keep
                // their current values.
                ExternalIdValue = null;
                GuestPhone = null;
                RoomNo= _defaults?.RoomNo;
                CrsAccount= _defaults?.CrsAccount;
                UnpaidOnly = _defaults?.UnpaidOnly ?? false;
                GuestEmail = _defaults?.GuestEmail;
                IncludeGuestCompletedVisitsCount = _defaults?.IncludeGuestCompletedVisitsCount?? false;
            }
            finally
            {
                // Clears the flag so that it does not stay set after the reset.
                SuppressUpdates(false);
            }
        }

        private bool _suppressUpdates;
        protected void SuppressUpdates(bool suppress)
        {
            _suppressUpdates = suppress;
        }


        private void StatusRemoveAction(ReservationStatus obj)
        {
            if (Model.Statuses.Contains(obj))
            {
                // A new array replaces the old one instead of being edited in place. List.Remove
                // drops only the first equal element.
                var oldStatuses = new List<ReservationStatus>(Model.Statuses);
                oldStatuses.Remove(obj);
                Model.Statuses = oldStatuses.ToArray();
            }
        }

        private void StatusAddAction(ReservationStatus obj)
        {
            if (!Model.Statuses.Contains(obj))
            {
                // Contains already rules out adding obj twice. Union also drops any repeats
                // already in the array and appends obj at the end.
                Model.Statuses = Model.Statuses.Union(new[] {obj}).ToArray();
            }
        }

        public int? Limit 
        {
            get { return Model.Limit; }
            set
            {
                if (Model.Limit == value)
                {
                    return;
                }
                Model.Limit = value;
                OnPropertyChanged("Limit");
            }
        }

        public string GuestPhone
        {
            get
            {
                // Only the first entry of Model.GuestPhones is exposed. Any other entries are
                // ignored on read and replaced on write.
                return Model.GuestPhones?.FirstOrDefault();
            }
            set
            {
                if (Model.GuestPhones?.FirstOrDefault() == value)
                {
                    return;
                }
                // A non-empty value becomes a one-element array, and null or empty becomes an
                // empty array, not null. If GuestPhones is null and the value is null, the guard
                // returns first and the model keeps null.
                if (!String.IsNullOrEmpty(value))
                {
                    Model.GuestPhones = new string[] {value};
                }
                else
                {
                    Model.GuestPhones = new string[] { };
                }
                OnPropertyChanged("GuestPhone");
            }
        }
        public string GuestEmail
        {
            get
            {
                return Model.GuestEmail;
            }
            set
            {
                if (Model.GuestEmail == value)
                {
                    return;
                }
                Model.GuestEmail = value;
                OnPropertyChanged("GuestEmail");
            }
        }


        public string CrsAccount
        {
            get
            {
                return Model.CrsAccount;
            }
            set
            {
                if (Model.CrsAccount == value)
                {
                    return;
                }
                Model.CrsAccount = value;
                OnPropertyChanged("CrsAccount");
            }
        }
        public bool UnpaidOnly
        {
            get
            {
                return Model.UnpaidOnly;
            }
            set
            {
                if (Model.UnpaidOnly == value)
                {
                    return;
                }
                Model.UnpaidOnly = value;
                OnPropertyChanged("UnpaidOnly");
            }
        }

        public bool IncludeGuestCompletedVisitsCount
        {
            get
            {
                return Model.IncludeGuestCompletedVisitsCount;
            }
            set
            {
                if (Model.IncludeGuestCompletedVisitsCount == value)
                {
                    return;
                }
                Model.IncludeGuestCompletedVisitsCount = value;
                OnPropertyChanged("IncludeGuestCompletedVisitsCount");
            }
        }

        public string KeyCardNo
        {
            get
            {
                return Model.KeyCardNo;
            }
            set
            {
                if (Model.KeyCardNo == value)
                {
                    return;
                }
                Model.KeyCardNo = value;
                OnPropertyChanged("KeyCardNo");
            }
        }
    }
}
