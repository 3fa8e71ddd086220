/*
 * Summarizes one guest visit for transfer: the booked and paying companies, dates, guest name,
 * reservation status, stay lengths, room, rate, booking, and revenue totals with their local
 * currency.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class GuestVisitDto
    {
        /// <summary>
        /// The company on the visit and the paying company are held separately, and either may be
        /// null.
        /// </summary>
        [DataMember]
        public CompanyProfileDto CompanyProfile { get; set; }

        [DataMember]
        public CompanyProfileDto PayingCompanyProfile { get; set; }

        [DataMember]
        public DateTime ArrivalDate { get; set; }

        [DataMember]
        public DateTime DepartureDate { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string ReservationStatus { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public long? MainGuestProfileId { get; set; }

        /// <summary>
        /// Actual and planned stay lengths are kept as separate counts.
        /// </summary>
        [DataMember]
        public int StayDuration { get; set; }

        [DataMember]
        public int PlannedStayDuration { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public long BookingId { get; set; }

        /// <summary>
        /// Revenue figures are nullable, so a missing total can be told apart from zero.
        /// </summary>
        [DataMember]
        public decimal? TotalRevenue { get; set; }

        [DataMember]
        public decimal? TotalStayRevenue { get; set; }

        [DataMember]
        public decimal? TotalOtherRevenue { get; set; }

        [DataMember]
        public long LocalCurrencyId { get; set; }

        [DataMember]
        public Entities.MarketingData MarketingData { get; set; }

        [DataMember]
        public decimal? TotalCashPaymentsAmount { get; set; }
        /// <summary>
        /// RoomId is nullable, unlike RoomTypeId, so a visit can have a room type without a room.
        /// </summary>
        [DataMember]
        public long? RoomId { get; set; }
    }

}
