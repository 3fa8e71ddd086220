/*
 * Builds a serializable snapshot of a folio entity for data-contract transport. The entity
 * constructor copies the scalar balances, turns each pocket into a FolioPocketInfo and takes stay
 * details from the first reservation, group booking or guest profile it finds. Helper members
 * build an HTML anchor for the folio from its generic number, name and type. Equality and hashing
 * use only FolioId, so two snapshots of the same folio compare equal even when their balances
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    [KnownType(typeof(FolioType))]
    public class FolioInfo
    {

        #region Exposed members

        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public FolioType Type { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public long? LocalCurrencyId { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalanceForecast { get; set; }

        [DataMember]
        public decimal? CreditLimitAmount { get; set; }

        [DataMember]
        public List<FolioPocketInfo> Pockets { get; set; }

        public string FormatFolioHyperlinkUri()
        {
            return FolioLinkFormatter.Format(GenericNo, Type);
        }

        public string FolioFullName
        {
            // Joins the number and the name with a hyphen, e.g. GenericNo "F12" and Name "Smith"
            // give "F12-Smith". A null part becomes empty text, so a null Name gives "F12-".
            get { return GenericNo + "-" + Name; }
        }

        [DataMember]
        public ExtraData Extra { get; set; }

        [DataContract]
        public class ExtraData
        {
            /// <summary>
            /// The sources are checked in a fixed order: reservation, then group booking, then
            /// guest profile. The first one found wins through an early return. If none is found,
            /// every property stays null.
            /// </summary>
            public ExtraData(Entities.Folio folio)
            {
                var res = folio.Reservations?.FirstOrDefault();
                if (res != null)
                {
                    Tags = res.SerializedTags;
                    // Actual arrival and departure times, when recorded, take priority over the
                    // planned dates.
                    var start = res.FactArrivalDateTime ?? res.ArrivalDate;
                    var end = res.FactDepartureDateTime ?? res.DepartureDate;
                    StayDateRange = new DateRange(start, end, true);
                    // RoomNo is set only when the settled room is a Room instance. Otherwise it
                    // stays null.
                    RoomNo = (res.SettledInRoom as Room)?.Code;
                    BookingStatus = res.Status;
                    return;
                }

                var booking = folio.GroupBookings?.FirstOrDefault();
                if (booking != null)
                {
                    Tags = booking.SerializedTags;
                    // A group booking supplies no room or booking status. The range stays null
                    // when the booking has no quota.
                    StayDateRange = booking.Quota?.Range;
                    return;
                }

                var profile = folio.GuestProfiles?.FirstOrDefault();
                if (profile != null)
                {
                    Tags = profile.SerializedTags;
                }
            }

            [DataMember]
            public DateRange StayDateRange { get; set; }

            [DataMember]
            public string Tags { get; set; }

            [DataMember]
            public string RoomNo { get; set; }

            [DataMember]
            public string BookingStatus { get; set; }
        }

        public string FormatFolioLink(string text = null)
        {
            var uri = FormatFolioHyperlinkUri();
            // Only null falls back to the full name. An empty string is kept as the link text.
            text = text ?? FolioFullName;
            // The URI and the text are both HTML-encoded, so quotes or angle brackets cannot break
            // the single-quoted attribute or the markup.
            return string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode(uri), WebUtility.HtmlEncode(text));
        }

        #endregion

        #region Constructors

        public FolioInfo()
        {
        }

        public FolioInfo(Entities.Folio folio)
        {
            Type = folio.Type;
            FolioId = folio.Id;
            Name = folio.Name;
            GenericNo = folio.GenericNo;
            LocalCurrencyBalance = folio.LocalCurrencyBalance;
            LocalCurrencyId = folio.LocalCurrencyId;
            LocalCurrencyBalanceForecast = folio.LocalCurrencyBalanceForecast;
            CreditLimitAmount = folio.CreditLimitAmount;
            Status = folio.Status;

            // The pocket list is built with ToList, so later changes to the entity's pockets do
            // not show in this snapshot.
            Pockets = folio.Pockets.Select(p => new FolioPocketInfo
            {
                FolioPocketId = p.Id,
                Name = p.Name,
                StandardFolioPocketId = p.StandardFolioPocketId,
                LocalCurrencyBalance = p.LocalCurrencyBalance,
                CreditLimitAmount = p.CreditLimitAmount
            })
            .ToList();

            Extra = new ExtraData(folio);


        }
        #endregion


        #region Equality

        /// <summary>
        /// Only the id is compared. Name, balances and pockets are ignored.
        /// </summary>
        protected bool Equals(FolioInfo other)
        {
            return FolioId == other.FolioId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type is compared, so an instance of a derived type never equals a
            // base instance with the same id.
            if (obj.GetType() != GetType()) return false;
            return Equals((FolioInfo)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal objects always get equal
            // hashes.
            return FolioId.GetHashCode();
        }

        #endregion
    }
}
