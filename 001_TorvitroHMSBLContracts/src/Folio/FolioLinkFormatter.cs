/*
 * Builds a hyperlink that opens a folio owner's screen at its folio anchor, from the owner's
 * generic number. The switch picks the HyperlinkGenerator method and anchor by folio type. Any
 * FolioType other than Group, Booking, Guest or Company throws NotSupportedException, so a new
 * owner type needs its own case here.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Shared;
using System;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public static class FolioLinkFormatter
    {
        public static string Format(string genericNo, FolioType folioType)
        {
            switch (folioType)
            {
                case FolioType.Group: return HyperlinkGenerator.OpenGroupBooking(genericNo, Booking.Groups.GroupBookingLink.AnchorFolio);
                case FolioType.Booking: return HyperlinkGenerator.OpenBooking(genericNo, Booking.BookingLink.AnchorFolio);
                case FolioType.Guest: return HyperlinkGenerator.OpenGuestProfile(genericNo, Clients.GuestProfileLink.AnchorFolio);
                case FolioType.Company: return HyperlinkGenerator.OpenCompanyProfile(genericNo, Clients.CompanyProfileLink.AnchorFolio);
                default: throw new NotSupportedException("Cant format URL for unknown folio type: " + folioType);
            }
        }
    }
}
