/*
 * Builds the view model for a dialog that splits a booking's guests into separate folios. The
 * constructor gathers the booking's own guests plus every guest of the passed reservations. It
 * gives each guest a folio name, a layout and a rate, and wraps them in GuestFolioViewModel items.
 * These items share one private EventAggregator, so a folio change in any item reaches
 * ItemFolioChanged. That method recomputes share coefficients and which items may edit them;
 * AutoSplit triggers the same recomputation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Prism.Events;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split
{
	public class SplitBookingsDialogViewModel : BaseModalDialogViewModel<bool?>
	{
		private readonly BookingModuleViewModelContext _context;
		private readonly GuestsLayout _bookingLayout;
		private readonly DictionaryRegistry _dictionaries;
		private readonly List<GuestFolioViewModel> _guestFolios;
		private readonly PropertyConfigurationViewModel _propertyConfiguration;
		private readonly IEnumerable<ReservationDtoViewModel> _reservations;

		private bool _autoSplit = true;

		public SplitBookingsDialogViewModel(BookingModuleViewModelContext context,
			BookingViewModel booking,
			IEnumerable<ReservationDtoViewModel> reservationDtoViewModels)
			: base(Loc("SplitReservations"))
		{
			_context = context;
			// The layout is cloned and its entries are handed out one per guest below.
			_bookingLayout = booking.StayInfo.Layout.Model.Clone();
			_reservations = reservationDtoViewModels;
			// One aggregator per dialog, so folio events stay within this dialog's items.
			var events = new EventAggregator();

			_propertyConfiguration = context.CurrentProperty.PropertyConfiguration;
			_dictionaries = context.Dictionaries;

			InitButtons();

			var guests = booking.ReservationGuests
				.Select(g => new GuestViewModel(booking, _context, g.Model, booking.ModelMap)).ToList();

			foreach (var reservationDtoViewModel in _reservations)
			{
				foreach (var reservationGuest in reservationDtoViewModel.Model.Guests)
				{
					guests.Add(new GuestViewModel(booking, _context, reservationGuest, booking.ModelMap));
				}
			}

			_guestFolios = new List<GuestFolioViewModel>(guests.Count);

			// One name per guest, so each guest can be put in a folio of its own.
			var folioNames = new List<string>(guests.Count);
			for (var i = 0; i < guests.Count; i++)
			{
				folioNames.Add(GetFolioName(i + 1));
			}
			var layoutList = _bookingLayout.EnumerateAll().ToList();

			for (int i = 0; i < guests.Count; i++)
			{
				GuestsLayout layout = null;
				// Guests beyond the layout's entries get a new single-guest layout instead.
				if (i < layoutList.Count)
				{
					layout = layoutList[i];
				}
				else
				{
					layout = new GuestsLayout(1, 0, 0, 0, 0, 0);
				}

				if (booking.ActualRoomType != null)
				{
					// Indexes are zero-based: with a standard count of 2, the third guest (i = 2)
					// and later ones go on an extra bed.
					if (i >= booking.ActualRoomType.StandardGuestCount)
					{
						layout.PutOnExtraBed = true;
					}
				}

				_guestFolios.Add(new GuestFolioViewModel(context.Dictionaries,
					events,
					guests[i],
					GetFolioName(i + 1),
					folioNames,
					guests[i].BookingViewModel.Model.StayInfo.RateId.GetValueOrDefault(),
					booking.ApplicableRates,
					new LayoutViewModel(_dictionaries, layout)));
			}

			// Subscribed only after all items exist; the direct call then sets the initial
			// coefficients.
			events.GetEvent<SplitBookingFolioChangedEvent>().Subscribe(ItemFolioChanged);
			ItemFolioChanged(null);
		}

		private void InitButtons()
		{
			WithButton(Loc("CmdSplit"), true, CommandKind.Apply, false, true);
			WithButton(Loc("CmdCancel"), false, CommandKind.Cancel, true, false);
		}

		public PropertyConfigurationViewModel PropertyConfiguration
		{
			get { return _propertyConfiguration; }
		}

		public bool AutoSplit
		{
			get { return _autoSplit; }
			set
			{
				_autoSplit = value;
				OnPropertyChanged("AutoSplit");
				// Switching the mode recomputes which items may edit their coefficient.
				ItemFolioChanged(null);
			}
		}

		public List<GuestFolioViewModel> GuestFolios
		{
			get { return _guestFolios; }
		}

		/// <summary>
		/// Each guest's coefficient is one over the number of distinct folios: with folios A, A, B
		/// there are 2 distinct folios, so every guest gets 1/2. Only the first guest of each folio
		/// may edit it, and only when AutoSplit is off.
		/// </summary>
		private void ItemFolioChanged(GuestFolioViewModel obj)
		{
			var folios = _guestFolios.Select(g => g.Folio).Distinct().ToList();
			foreach (var folio in folios.ToList())
			{
				// Reset for each folio, so "first guest" is counted per folio.
				var guestIndex = 0;
				foreach (var guestFolioViewModel in _guestFolios)
				{
					if (guestFolioViewModel.Folio == folio)
					{
						guestFolioViewModel.ShareCoeffiecient = new Fraction(1, folios.Count);
						guestFolioViewModel.AllowEditShareCoefficient = !AutoSplit && guestIndex++ == 0;
					}
				}
			}
		}

		private string GetFolioName(int index)
		{
			// For example, index 3 yields the localized "Folio #" text followed by 3.
			return string.Format("{0}{1}", Loc("Folio #"), index);
		}
	}
}
