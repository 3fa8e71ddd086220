/*
 * Backs a reservation search box. Each search rewrites BookingFilter's query, limit and status
 * set, then returns an operation whose task loads matching reservation DTOs from the booking
 * service. The results are wrapped in ReservationDtoViewModel instances for display. The picked
 * reservation is held in SelectedReservation, and FilterInfoString shows either that reservation
 * or the filter description.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Behaviours;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared
{
  public class BookingSelectorViewModel : ViewModel
  {
    private readonly IBookingServiceAsync _bookingService;

    private BookingFilterViewModel _bookingFilter;

    private ReservationDtoViewModel _selectedReservation;

    private AutoCompleteBoxItemsViewModel _bookingSearchViewModel;

    public BookingSelectorViewModel(IBookingServiceAsync bookingService,
      ViewModelContext context)
    {
      _bookingService = bookingService;
      Context = context;
    }

    public ViewModelContext Context { get; }

    public string FilterInfoString
    {
      get
      {
        if (SelectedReservation == null) return BookingFilter.FilterDescriptionString;
        return SelectedReservation.ReservationInfoString;
      }
    }

    public BookingFilterViewModel BookingFilter
    {
      get
      {
        return _bookingFilter ?? (_bookingFilter = new BookingFilterViewModel(Context,
          new ClientContext(Context.Dictionaries, Context.SecurityContext)));
      }
    }

    public AutoCompleteBoxItemsViewModel SearchViewModel
    {
      get
      {
        return _bookingSearchViewModel ?? (_bookingSearchViewModel =
                 new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                   searchString =>
                   {
                     BookingFilter.Query = searchString;
                     // These overrides stay on the shared BookingFilter after the search, so any
                     // other reader of it sees a limit of 10 and the narrowed statuses.
                     BookingFilter.Limit = 10;
                     // Clearing first keeps repeated searches from piling up duplicate statuses;
                     // the loop then adds every status except Cancel and NoShow.
                     BookingFilter.Statuses.Clear();
                     foreach (var item in EntityEnum<ReservationStatus>.AllValues)
                       if (item != ReservationStatus.Cancel && item != ReservationStatus.NoShow)
                         BookingFilter.Statuses.Add(item);
                     return new Operation<IEnumerable>("Load bookings".Loc(),
                       new Task<IEnumerable>(
                         () => _bookingService.GetReservationsAsync(BookingFilter.Model).Result.AsEnumerable()
                       ), false);
                   }, false,
                   true,
                   models => models.OfType<ReservationDto>().Select(a => new ReservationDtoViewModel(a, Context))));
      }
    }

    public ReservationDtoViewModel SelectedReservation
    {
      get { return _selectedReservation; }
      set
      {
        _selectedReservation = value;
        OnPropertyChanged("SelectedReservation");
      }
    }
  }
}
