/*
 * Holds one row of the split dialog. The rate is resolved from its id once, at construction. The
 * folio is chosen by name from the list the dialog supplies, and the layout and guest are kept as
 * given. Changing the folio raises a property change and then sends this row on the shared event
 * aggregator. Rate, share and the edit flag only raise property changes.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split
{
    /// <summary>
    /// One guest of the split dialog: the folio the guest goes to, the rate and layout of that
    /// folio and the guest's share of the payments. Choosing another folio is published, so the
    /// dialog can share the payments out again.
    /// </summary>
    public class GuestFolioViewModel : ViewModel
    {
        /// <summary>
        /// The aggregator shared with the dialog that listens for folio changes.
        /// </summary>
        private readonly EventAggregator _events;
        private string _folio;
        private RateViewModel _rate;
        private Fraction _shareCoeffiecient;
        private bool _allowEditShareCoefficient;

        public GuestFolioViewModel(DictionaryRegistry dictionaries, EventAggregator events, GuestViewModel guest, string folio,
            List<string> folioNames, long rateId, IEnumerable<RateViewModel> rates, LayoutViewModel layout)
        {
            _events = events;
            Guest = guest;
            _folio = folio;
            FolioNames = folioNames;
            Rates = rates;
            // Resolved once, so the row shows the dictionary's rate for the id it was built with.
            _rate = dictionaries.Rate.Get(rateId);
            Layout = layout;
        }

        public GuestViewModel Guest { get; }

        public List<string> FolioNames { get; }

        public IEnumerable<RateViewModel> Rates { get; }

        public LayoutViewModel Layout { get; }

        public string Folio
        {
            get { return _folio; }
            set
            {
                // Setting the same folio again neither notifies nor publishes, so the dialog does
                // not share the payments out again.
                if (_folio == value)
                    return;
                _folio = value;
                OnPropertyChanged();
                // Published after the property change, so handlers already read the new folio
                // name.
                _events.GetEvent<SplitBookingFolioChangedEvent>().Publish(this);
            }
        }

        public RateViewModel Rate
        {
            get { return _rate; }
            set
            {
                _rate = value;
                OnPropertyChanged();
            }
        }

        public Fraction ShareCoeffiecient
        {
            get { return _shareCoeffiecient; }
            set
            {
                _shareCoeffiecient = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only a flag for the view. Nothing in this class stops ShareCoeffiecient from being set
        /// while it is false.
        /// </summary>
        public bool AllowEditShareCoefficient
        {
            get { return _allowEditShareCoefficient; }
            set
            {
                _allowEditShareCoefficient = value;
                OnPropertyChanged();
            }
        }
    }
}
