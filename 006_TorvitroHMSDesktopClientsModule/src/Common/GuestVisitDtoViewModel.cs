/*
 * Read-only row view model over one guest visit record, exposing its names, dates, booking data
 * and revenue for display in lists. Revenue amounts that may be missing are read as zero. The
 * money view models and the booking hyperlink are built lazily on first read and then cached,
 * while rate, room type and room are resolved through the dictionary registry on every read. The
 * model is set once in the constructor through UpdateModel, and nothing here writes back to it.
 */
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Prism.Navigation;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities;
using System;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    public sealed class GuestVisitDtoViewModel : DictionariesAwareViewModel<GuestVisitDto>
    {
        private readonly long? _targetCompanyProfileId;
        private MoneyViewModel _totalRevenueMoney;
        private MoneyViewModel _totalStayRevenueMoney;
        private MoneyViewModel _totalOtherRevenueMoney;
        private HyperlinkElement _hyperlink;
        
        public GuestVisitDtoViewModel(GuestVisitDto model, long? targetCompanyProfileId, DictionaryRegistry dictionaryRegistry) :base(dictionaryRegistry)
        {
            _targetCompanyProfileId = targetCompanyProfileId;
            UpdateModel(model);
            
        }

        public long? MainGuestProfileId
        {
            get { return Model.MainGuestProfileId; }
        }

        public String LastName
        {
            get { return Model.LastName; }
        }

        public String FirstName
        {
            get { return Model.FirstName; }
        }

        public String MiddleName
        {
            get { return Model.MiddleName; }
        }

        public string CompanyProfileName
        {
            get { return Model.CompanyProfile?.Name; }
        }

        public string PayingCompanyProfileName
        {
            get { return Model.PayingCompanyProfile?.Name; }
        }

        /// <summary>
        /// A null TotalRevenue is shown as 0, so a visit with no revenue data and one with zero
        /// revenue look the same.
        /// </summary>
        public decimal TotalRevenueAmount
        {
            get { return Model.TotalRevenue ?? 0; }
        }

        /// <summary>
        /// Created on first read from the amount and the visit's local currency id, then reused; a
        /// later model update does not rebuild it, since only this getter assigns the field.
        /// </summary>
        public MoneyViewModel TotalRevenueMoney
        {
            get
            {
                return _totalRevenueMoney ??
                       (_totalRevenueMoney = new MoneyViewModel(Dictionaries, TotalRevenueAmount,
                           Model.LocalCurrencyId));
            }
        }

        public long BookingId
        {
            get { return Model.BookingId; }
        }

        /// <summary>
        /// Same null-to-zero rule as TotalRevenueAmount, applied to stay revenue.
        /// </summary>
        public decimal TotalStayRevenueAmount
        {
            get { return Model.TotalStayRevenue ?? 0; }
        }

        /// <summary>
        /// Cached the same way as TotalRevenueMoney, from the stay revenue amount.
        /// </summary>
        public MoneyViewModel TotalStayRevenueMoney
        {
            get
            {
                return _totalStayRevenueMoney ??
                       (_totalStayRevenueMoney = new MoneyViewModel(Dictionaries, TotalStayRevenueAmount,
                           Model.LocalCurrencyId));
            }
        }

        public DateTime ArrivalDate
        {
            get { return Model.ArrivalDate; }
        }

        public DateTime DepartureDate
        {
            get { return Model.DepartureDate; }
        }

        public decimal TotalOtherRevenueAmount
        {
            get { return Model.TotalOtherRevenue ?? 0; }
        }

        /// <summary>
        /// Cached the same way as TotalRevenueMoney, from the other revenue amount.
        /// </summary>
        public MoneyViewModel TotalOtherRevenueMoney
        {
            get
            {
                return _totalOtherRevenueMoney ??
                       (_totalOtherRevenueMoney = new MoneyViewModel(Dictionaries, TotalOtherRevenueAmount,
                           Model.LocalCurrencyId));
            }
        }

        /// <summary>
        /// Uses the actual StayDuration for status Out or InHouse and PlannedStayDuration for any
        /// other status; for example, an InHouse visit with StayDuration 3 and PlannedStayDuration
        /// 5 reports 3.
        /// </summary>
        public int StayDuration
        {
            get
            {
                return (Model.ReservationStatus == ReservationStatus.Out || Model.ReservationStatus == ReservationStatus.InHouse)
                           ? Model.StayDuration
                           : Model.PlannedStayDuration;
            }
        }

        /// <summary>
        /// Looked up in the dictionary registry by id on each read, not cached.
        /// </summary>
        public RateViewModel Rate
        {
            get { return Dictionaries.Rate.Get(Model.RateId); }
        }

        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Model.RoomTypeId); }
        }

        /// <summary>
        /// Built from the three name parts by NamesFormatter, and also used as the hyperlink text.
        /// </summary>
        public string LastNameWithInitials
        {
            get { return NamesFormatter.GetLastNameAndInitials(LastName, FirstName, MiddleName); }
        }

        public string GenericNo
        {
            get { return Model.GenericNo; }
        }
        
        public ReservationStatus Status
        {
            // Parses the model's raw status value into a ReservationStatus on every read.
            get { return ReservationStatus.Parse(Model.ReservationStatus); }
        }

        /// <summary>
        /// Created once on first read, pointing at the visit's booking through
        /// HyperlinkGenerator.OpenBooking and labelled with the short name.
        /// </summary>
        public HyperlinkElement Hyperlink
        {
            get
            {
                if (_hyperlink == null)
                {
                    _hyperlink = new HyperlinkElement(
                        new HyperlinkUri(HyperlinkGenerator.OpenBooking(BookingId)),
                        LastNameWithInitials);
                }
                return _hyperlink;
            }
        }

        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(Model.RoomId); }
        }
    }
}
