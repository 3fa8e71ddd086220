using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    /// <summary>
    /// The share of one reservation in one shared night. An edited share is written to the
    /// reservation's timelines of the night and published, so the editor can balance the others.
    /// </summary>
    public sealed class ShareEditorCell : ViewModel, IShareEditorCell
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly List<ReservationTimeline> _timelines;

        public ShareEditorCell(IEventAggregator eventAggregator, DictionaryRegistry dictionaries, List<ReservationTimeline> timelines)
        {
            _eventAggregator = eventAggregator;
            _timelines = timelines;
            DateRange = new DateRangeViewModel(timelines.First().SharedTimeline.DateRange);
            StayPrice = new MoneyViewModel(dictionaries, timelines.Sum(t => t.StayPriceAmount), timelines.First().StayPriceCurrencyId);
        }

        public DateRangeViewModel DateRange { get; }

        public MoneyViewModel StayPrice { get; }

        public bool EarlyInLateOut => _timelines.Any(t => t.StayType != StayDateRangeType.None);

        public bool IsCancelled => _timelines.All(t => ReservationStatus.IsRejected(t.Reservation.Status));

        public bool IsAfterCheckout => _timelines.All(t => t.IsAfterCheckout);

        public Fraction PaymentsShareCoefficient
        {
            get { return _timelines.First().PaymentShareFraction; }
            set
            {
                UpdateSharePercent(value);
                _eventAggregator.GetEvent<ShareCoefficientChangedEvent>().Publish(this);
            }
        }

        /// <summary>
        /// Sets the share without publishing it, as the balancing of a partner cell does.
        /// </summary>
        public void UpdateSharePercent(Fraction share)
        {
            foreach (var timeline in _timelines)
            {
                timeline.PaymentShareFraction = share;
            }
            OnPropertyChanged(nameof(PaymentsShareCoefficient));
        }
    }
}
