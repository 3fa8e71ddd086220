/*
 * Backs a single search box that finds both reservations and guest profiles for the same text.
 * Each search copies the text into BookingFilter and GuestProfileFilter. It then returns an
 * operation whose task queries the booking service and then the client service and merges the
 * results, wrapping each in ReservationOrGuestProfile. The chosen entry is held in
 * SelectedReservationOrGuestProfile, and FilterInfoString shows either that entry or the booking
 * filter's description.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Behaviours;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared
{
  public class BookingAndGuestProfileSelectorViewModel : ViewModel
  {
    private readonly IBookingServiceAsync _bookingService;

    private readonly IClientServiceAsync _clientService;

    private BookingFilterViewModel _bookingFilter;

    private GuestProfileFilter _guestProfileFilter;

    private ReservationOrGuestProfile _selectedReservationOrGuestProfile;

    private AutoCompleteBoxItemsViewModel _bookingSearchViewModel;

    public BookingAndGuestProfileSelectorViewModel(IBookingServiceAsync bookingService,
      IClientServiceAsync clientService,
      ViewModelContext context)
    {
      _bookingService = bookingService;
      _clientService = clientService;
      Context = context;
    }

    public ViewModelContext Context { get; }

    public string FilterInfoString
    {
      get
      {
        // With nothing selected, the summary falls back to the booking filter, not the guest
        // filter.
        if (SelectedReservationOrGuestProfile == null)
          return BookingFilter.FilterDescriptionString;
        return SelectedReservationOrGuestProfile.InfoString;
      }
    }

    public BookingFilterViewModel BookingFilter
    {
      get
      {
        // Created on first read with a client context built from the shared dictionaries and
        // security context, then reused, so filter settings persist between searches.
        return _bookingFilter ?? (_bookingFilter = new BookingFilterViewModel(Context,
          new ClientContext(Context.Dictionaries, Context.SecurityContext)));
      }
    }

    public GuestProfileFilter GuestProfileFilter
    {
      get { return _guestProfileFilter ?? (_guestProfileFilter = new GuestProfileFilter()); }
    }

    public AutoCompleteBoxItemsViewModel SearchViewModel
    {
      get
      {
        return _bookingSearchViewModel ?? (_bookingSearchViewModel =
                 new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                   searchString =>
                   {
                     // Both filters are updated before the task is created, so the task reads the
                     // current text when it runs.
                     BookingFilter.Query = searchString;
                     GuestProfileFilter.Query = searchString;
                     return new Operation<IEnumerable>(
                       "Загрузка броней и профилей гостей",
                       new Task<IEnumerable>(() =>
                       {
                         // Each service call is awaited with .Result inside the task, reservations
                         // first, so the guest profile query starts only after reservations
                         // return.
                         IEnumerable<ReservationOrGuestProfile> reservations =
                           _bookingService.GetReservationsAsync(BookingFilter.Model)
                             .Result.Select(x => new ReservationOrGuestProfile(x));
                         IEnumerable<ReservationOrGuestProfile> guesProfiles =
                           _clientService.GetGuestProfilesDtosByFilterAsync(GuestProfileFilter)
                             .Result.Select(x => new ReservationOrGuestProfile(x));
                         // Reservations come before guest profiles in the merged list, and the
                         // wrapping Select runs lazily as the list is enumerated.
                         return reservations.Concat(guesProfiles);
                       }), false);
                   }, false, true,
                   models => models.OfType<ReservationOrGuestProfile>()));
      }
    }

    public ReservationOrGuestProfile SelectedReservationOrGuestProfile
    {
      get { return _selectedReservationOrGuestProfile; }
      set
      {
        _selectedReservationOrGuestProfile = value;
        // The change notification is raised on every assignment, including an assignment of the
        // same value.
        OnPropertyChanged("SelectedReservationOrGuestProfile");
      }
    }
  }
}
