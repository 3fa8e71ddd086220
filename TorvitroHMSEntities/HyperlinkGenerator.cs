using System;
using System.Globalization;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Builds the in-application hyperlinks (hms://module/action?parameters) that the desktop
    /// hyperlink handlers navigate by. An optional anchor names the section to open (for example
    /// the folio of a booking).
    /// </summary>
    public static class HyperlinkGenerator
    {
        public const string Scheme = "hms";

        public static string OpenBooking(long reservationId, string anchor = null)
        {
            return Build("Booking", "Open", "id", reservationId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenBooking(string genericNo, string anchor = null)
        {
            return Build("Booking", "Open", "no", genericNo, anchor);
        }

        public static string OpenGroupBooking(long groupBookingId, string anchor = null)
        {
            return Build("GroupBooking", "Open", "id", groupBookingId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenGroupBooking(string genericNo, string anchor = null)
        {
            return Build("GroupBooking", "Open", "no", genericNo, anchor);
        }

        public static string OpenGuestProfile(long guestProfileId, string anchor = null)
        {
            return Build("GuestProfile", "Open", "id", guestProfileId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenGuestProfile(string genericNo, string anchor = null)
        {
            return Build("GuestProfile", "Open", "no", genericNo, anchor);
        }

        public static string OpenCompanyProfile(long companyProfileId, string anchor = null)
        {
            return Build("CompanyProfile", "Open", "id", companyProfileId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenCompanyProfile(string genericNo, string anchor = null)
        {
            return Build("CompanyProfile", "Open", "no", genericNo, anchor);
        }

        public static string OpenRoom(long roomId)
        {
            return Build("Room", "Open", "id", roomId.ToString(CultureInfo.InvariantCulture), null);
        }

        /// <summary>Opens the repair request, or the form of a new one when the id is null.</summary>
        public static string OpenOrCreateRepairRequest(long? repairRequestId)
        {
            return repairRequestId.HasValue
                ? Build("RepairRequest", "Open", "id", repairRequestId.Value.ToString(CultureInfo.InvariantCulture), null)
                : string.Format("{0}://RepairRequest/Create", Scheme);
        }

        /// <summary>Opens an entity by its full type name and id.</summary>
        public static string OpenEntity(string entityType, string entityId)
        {
            return string.Format("{0}://Entity/Open?type={1}&id={2}", Scheme, Uri.EscapeDataString(entityType ?? string.Empty), Uri.EscapeDataString(entityId ?? string.Empty));
        }

        /// <summary>
        /// Opens the booking list with the filter of BookingListViewModel.SetFilter; null arguments
        /// are left out of the link.
        /// </summary>
        public static string BookingListViewModel_SetFilter(DateTime? bookingDateFrom = null, DateTime? bookingDateTo = null,
            DateTime? arrivalDateFrom = null, DateTime? arrivalDateTo = null, DateTime? departureDateFrom = null, DateTime? departureDateTo = null,
            bool? showEachGuestInReservation = null, string status = null, string query = null)
        {
            var args = new[]
            {
                ("bookingDateFrom", bookingDateFrom?.ToString("o", CultureInfo.InvariantCulture)),
                ("bookingDateTo", bookingDateTo?.ToString("o", CultureInfo.InvariantCulture)),
                ("arrivalDateFrom", arrivalDateFrom?.ToString("o", CultureInfo.InvariantCulture)),
                ("arrivalDateTo", arrivalDateTo?.ToString("o", CultureInfo.InvariantCulture)),
                ("departureDateFrom", departureDateFrom?.ToString("o", CultureInfo.InvariantCulture)),
                ("departureDateTo", departureDateTo?.ToString("o", CultureInfo.InvariantCulture)),
                ("showEachGuestInReservation", showEachGuestInReservation?.ToString()),
                ("status", status),
                ("query", query)
            };
            return string.Format("{0}://BookingListViewModel/SetFilter?{1}", Scheme,
                string.Join("&", args.Where(a => a.Item2 != null).Select(a => a.Item1 + "=" + Uri.EscapeDataString(a.Item2))));
        }

        private static string Build(string module, string action, string key, string value, string anchor)
        {
            var link = string.Format("{0}://{1}/{2}?{3}={4}", Scheme, module, action, key, Uri.EscapeDataString(value ?? string.Empty));
            if (!string.IsNullOrEmpty(anchor))
                link += "&anchor=" + Uri.EscapeDataString(anchor);
            return link;
        }
    }
}
