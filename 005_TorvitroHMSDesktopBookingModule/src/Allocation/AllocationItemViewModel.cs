/*
 * Wraps an allocation item for editing, offering dictionary lookups for rates and room types and
 * keeping the model's numbers consistent as the user edits. Length, reservation count and
 * man-nights are tied by ManNights = Length × ReservationCount × AdultCount of the layout. Each of
 * those setters recomputes the other two with integer division and raises change notifications for
 * all three. The date setters move the opposite end so that DateFrom does not stay after DateTo.
 * The selected company is held as a wrapper view model plus the model's id, and CompanyCount reads
 * the per-company tally from the owning allocation view model.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    using System.Collections.Generic;
    using System.Linq;

    using ClientsModule;
    using ClientsModule.CompanyProfiles;

    using Common.Booking;

    using Entities.Dictionaries;
    using Entities.Shared;

    using Infrastructure.Dictionaries.ViewModels;
    using Infrastructure.ViewModels;

    using Quirco.Common.Entities;

    using BookingWizard;

    public class AllocationItemViewModel : ContextAwareViewModel<AllocationItem>
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Owning allocation view model; only its Statistic is read, for CompanyCount.
        /// </summary>
        private readonly QuotaItemAllocationViewModel _quotaItemAllocationViewModel;

        /// <summary>
        /// Wrapper for the selected company, built lazily from Model.CompanyProfile or set
        /// directly.
        /// </summary>
        private CompanyProfileViewModel _account;
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
        private long _companyCount;

        public AllocationItemViewModel(BookingModuleViewModelContext context , AllocationItem item, QuotaItemAllocationViewModel quotaItemAllocationViewModel) : base(context)
        {
            _context = context;
            _quotaItemAllocationViewModel = quotaItemAllocationViewModel;
            UpdateModel(item);
        }

        public IEnumerable<RateViewModel> Rates
        {
            get
            {
                // Rates charged by the hour are left out of the choice.
                return Dictionaries.Rate.GetAllActive().Where(x => x.StayChargeUnit != StayChargeUnit.Hour);
            }
        }
     
        public IEnumerable<RoomTypeViewModel> RoomTypes
        {
            get
            {
                return Dictionaries.RoomType.GetAllActive();
            }
        }

        public RateViewModel Rate
        {
            get
            {
                return Dictionaries.Rate.Get(Model.RateId);
            }
            set
            {
                // Clearing the rate resets the id to 0 without raising a change notification.
                if (value == null)
                {
                    Model.RateId = 0;
                }
                else 
                {
                    if (Model.RateId == value.Id)
                    {
                        return;
                    }

                    Model.RateId = value.Id;

                    OnPropertyChanged("Rate");
                }
            }
        }

        public RoomTypeViewModel RoomType
        {
            get
            {
                return Dictionaries.RoomType.Get(Model.RoomTypeId);
            }
            set
            {
                if (value == null)
                {
                    // As with Rate, clearing resets the id without a notification.
                    Model.RoomTypeId = 0;
                    return;
                }
                if (Model.RoomTypeId == value.Id)
                {
                    return;
                }

                Model.RoomTypeId = value.Id;
                OnPropertyChanged("RoomType");
                // Layouts depends on the room type's maximum guest count, so it is refreshed as
                // well.
                OnPropertyChanged("Layouts");
            }
        }

        public Dictionary<string, GuestsLayout> Layouts
        {
            get
            {
                var dictionary = new Dictionary<string, GuestsLayout>();

                if (RoomType == null)
                {
                    return dictionary;
                }

                // Adds one adult-only layout per guest count, keyed by its text: a room type with
                // MaxGuestCount 3 offers layouts for 1, 2 and 3 adults.
                for (var i = 1; i <= RoomType.MaxGuestCount; i++)
                {
                    var layout = new GuestsLayout(GuestClassType.Adult, i);
                    dictionary.Add(layout.ToString(), layout);
                }

                // Reading Layouts has a side effect: when no layout has been chosen yet, the first
                // entry becomes the layout.
                if (Model.Layout == null)
                {
                    Layout = dictionary.First().Value;
                }

                return dictionary;
            }
        }

        public GuestsLayout Layout
        {
            get
            {
                return Model.Layout;
            }
            set
            {
                Model.Layout = value;
                OnPropertyChanged("Layout");
            }
        }

        public CompanyProfileViewModel CompanyProfile
        {
            get
            {
                // Built once from the loaded entity; later selections replace it directly.
                if(_account == null && Model.CompanyProfile != null)
                {
                    _account = new CompanyProfileViewModel(_context.ToClientModuleContext(), Model.CompanyProfile);
                }

                return _account;
            }
            set
            {
                if (_account == value)
                    return;
                _account = value;
                Model.CompanyProfileId = value?.Model.Id;
                // The entity is dropped so that only the id describes the selected company;
                // CompanyCount depends on that id, which is why it is notified too.
                Model.CompanyProfile = null;

                OnPropertyChanged("CompanyProfile");
                OnPropertyChanged("CompanyCount");
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {
            get
            {
                // Created on first use and reused afterwards.
                return _clientsModuleAutoCompleteBoxRegistry ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(_context.ToClientModuleContext()));
            }
        }
        public long Length
        {
            get
            {
                return Model.Length;
            }
            set
            {
                if (Model.Length == value)
                {
                    return;
                }

                Model.Length = value;

                // ReservationCount is derived from the new Length, and then ManNights is rounded
                // to an exact multiple. Example: ManNights 20, two adults and Length 3 give
                // ReservationCount 20 / 6 = 3 and ManNights 3 × 3 × 2 = 18.
                if (Model.Length != 0)
                {
                    Model.ReservationCount = Model.ManNights / (Model.Length * Model.Layout.AdultCount);
                }

                // With Length 0 and a nonzero reservation count, ManNights becomes 0.
                if (Model.ReservationCount != 0)
                {
                    Model.ManNights = Model.Length * Model.ReservationCount * Model.Layout.AdultCount;
                }

                OnPropertyChanged("Length");
                OnPropertyChanged("ManNights");
                OnPropertyChanged("ReservationCount");
            }
        }

        public long ReservationCount
        {
            get
            {
                return Model.ReservationCount;
            }
            set
            {
                if (Model.ReservationCount == value)
                {
                    return;
                }

                Model.ReservationCount = value;

                // Length is derived from ManNights, and then ManNights is rounded the same way.
                // Example: ManNights 20, two adults and ReservationCount 4 give Length 20 / 8 = 2
                // and ManNights 2 × 4 × 2 = 16.
                if (Model.ReservationCount != 0)
                {
                    Model.Length = Model.ManNights / (Model.ReservationCount * Model.Layout.AdultCount);
                }
                if (Model.Length != 0)
                {
                    Model.ManNights = Model.Length * Model.ReservationCount * Model.Layout.AdultCount;
                }

                OnPropertyChanged("ReservationCount");
                OnPropertyChanged("ManNights");
                OnPropertyChanged("Length");
            }
        }

        public long ManNights
        {
            get
            {
                return Model.ManNights;
            }
            set
            {
                if (Model.ManNights == value)
                {
                    return;
                }

                Model.ManNights = value;

                // ManNights keeps the entered value; Length is derived from the current
                // reservation count, and ReservationCount is then derived again from that Length.
                // Example: 30 man-nights, one adult and 3 reservations give Length 10 and
                // ReservationCount 30 / 10 = 3. When both counts are 0, nothing is recomputed.
                if (Model.ReservationCount != 0)
                {
                    Model.Length = Model.ManNights / (Model.ReservationCount * Model.Layout.AdultCount);
                }

                if (Model.Length != 0)
                {
                    Model.ReservationCount = Model.ManNights / (Model.Length * Model.Layout.AdultCount);
                }

                OnPropertyChanged("ManNights");
                OnPropertyChanged("Length");
                OnPropertyChanged("ReservationCount");
            }
        }

        public long BetweenInterval
        {
            get
            {
                return Model.BetweenInterval;
            }
            set
            {
                // Unlike the other setters, this one raises a notification even when the value is
                // unchanged.
                Model.BetweenInterval = value;
                OnPropertyChanged("BetweenInterval");
            }
        }

        public System.DateTime DateFrom
        {
            get
            {
                return Model.DateFrom;
            }
            set
            {
                if (Model.DateFrom == value)
                {
                    return;
                }

                Model.DateFrom = value;

                if (Model.DateFrom > Model.DateTo)
                {
                    // Goes through the DateTo property so its notification fires; the new DateTo
                    // is one day after DateFrom, so the DateTo setter's own check does not push
                    // back.
                    DateTo = Model.DateFrom.AddDays(1);
                }

                OnPropertyChanged("DateFrom");
            }
        }
        public System.DateTime DateTo
        {
            get
            {
                return Model.DateTo;
            }
            set
            {
                if (Model.DateTo == value)
                {
                    return;
                }

                Model.DateTo = value;

                if (Model.DateTo < Model.DateFrom)
                {
                    // Mirrors DateFrom: DateFrom is set one day before the new DateTo, which keeps
                    // the pair ordered without a loop.
                    DateFrom = Model.DateTo.AddDays(-1);
                }

                OnPropertyChanged("DateTo");
            }
        }
        public long Index
        {
            get
            {
                return Model.Index;
            }
        }

        public int? CompanyCount
        {
            get
            {
               // Looks up the tally for the selected company id in the owner's statistics; when
               // there is no matching entry the result is 0, so it is never null despite the
               // nullable type.
               var result =
                    _quotaItemAllocationViewModel.Statistic.FirstOrDefault(
                        x => x.CompanyId == Model.CompanyProfileId)?.Count;

                return result ?? 0;
            }
        }
    }
}
