using System;
using System.Globalization;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Builds the in-application hyperlinks (hms://handler/method?parameters) that the desktop
    /// hyperlink handlers navigate by: the handler is the module view model registered under its
    /// type name, the method one of its [NavigationMethod]s, the parameters its arguments. An
    /// optional anchor names the section to open (for example the folio of a booking).
    /// </summary>
    public static class HyperlinkGenerator
    {
        public const string Scheme = "hms";

        public static string OpenBooking(long reservationId, string anchor = null)
        {
            return Build("BookingModuleViewModel", "OpenBooking", "id", reservationId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenBooking(string genericNo, string anchor = null)
        {
            return Build("BookingModuleViewModel", "OpenBookingByGenericNo", "genericNo", genericNo, anchor);
        }

        public static string OpenGroupBooking(long groupBookingId, string anchor = null)
        {
            return Build("GroupBookingModuleViewModel", "OpenGroupBooking", "id", groupBookingId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenGroupBooking(string genericNo, string anchor = null)
        {
            return Build("GroupBookingModuleViewModel", "OpenGroupBookingByGenericNo", "genericNo", genericNo, anchor);
        }

        public static string OpenGuestProfile(long guestProfileId, string anchor = null)
        {
            return Build("ClientsModuleViewModel", "OpenGuestProfile", "id", guestProfileId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenGuestProfile(string genericNo, string anchor = null)
        {
            return Build("ClientsModuleViewModel", "OpenGuestProfileByGenericNo", "genericNo", genericNo, anchor);
        }

        public static string OpenCompanyProfile(long companyProfileId, string anchor = null)
        {
            return Build("ClientsModuleViewModel", "OpenCompanyProfile", "id", companyProfileId.ToString(CultureInfo.InvariantCulture), anchor);
        }

        public static string OpenCompanyProfile(string genericNo, string anchor = null)
        {
            return Build("ClientsModuleViewModel", "OpenCompanyProfileByGenericNo", "genericNo", genericNo, anchor);
        }

        public static string OpenRoom(long roomId)
        {
            return Build("PropertyModuleNavigationViewModel", "OpenRoom", "id", roomId.ToString(CultureInfo.InvariantCulture), null);
        }

        /// <summary>Opens the repair request, or the form of a new one when the id is null.</summary>
        public static string OpenOrCreateRepairRequest(long? repairRequestId)
        {
            return repairRequestId.HasValue
                ? Build("PropertyModuleNavigationViewModel", "OpenOrCreateRepairRequest", "id", repairRequestId.Value.ToString(CultureInfo.InvariantCulture), null)
                : string.Format("{0}://PropertyModuleNavigationViewModel/OpenOrCreateRepairRequest", Scheme);
        }

        /// <summary>
        /// Opens an entity by its full type name and id: a reservation, group booking, profile,
        /// room or repair request through its own link; any other entity has no handler to open it.
        /// </summary>
        public static string OpenEntity(string entityType, long entityId)
        {
            if (entityType == typeof(Reservation).FullName)
                return OpenBooking(entityId);
            if (entityType == typeof(GroupBooking).FullName)
                return OpenGroupBooking(entityId);
            if (entityType == typeof(GuestProfile).FullName)
                return OpenGuestProfile(entityId);
            if (entityType == typeof(CompanyProfile).FullName)
                return OpenCompanyProfile(entityId);
            if (entityType == typeof(Dictionaries.Room).FullName)
                return OpenRoom(entityId);
            if (entityType == typeof(RepairRequest).FullName)
                return OpenOrCreateRepairRequest(entityId);
            return string.Format("{0}://Entity/Open?type={1}&id={2}", Scheme, Uri.EscapeDataString(entityType ?? string.Empty), entityId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Opens the booking list (the section of BookingModuleViewModel whose view model is a
        /// BookingListViewModel) with the filter of BookingListViewModel.SetFilter; null arguments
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
            return string.Format("{0}://BookingModuleViewModel/BookingListViewModel/SetFilter?{1}", Scheme,
                string.Join("&", args.Where(a => a.Item2 != null).Select(a => a.Item1 + "=" + Uri.EscapeDataString(a.Item2))));
        }

        /// <summary>
        /// Opens the booking wizard of BookingModuleViewModel.CreateBooking with the given room,
        /// room type, dates and charge unit; null arguments are left out of the link.
        /// </summary>
        public static string CreateBooking(long? roomId, long? roomTypeId, DateTime? dateFrom, DateTime? dateTo, string stayChargeUnit = null)
        {
            var args = new[]
            {
                ("roomId", roomId?.ToString(CultureInfo.InvariantCulture)),
                ("roomTypeId", roomTypeId?.ToString(CultureInfo.InvariantCulture)),
                ("dateFrom", dateFrom?.ToString("o", CultureInfo.InvariantCulture)),
                ("dateTo", dateTo?.ToString("o", CultureInfo.InvariantCulture)),
                ("stayChargeUnit", stayChargeUnit)
            };
            return string.Format("{0}://BookingModuleViewModel/CreateBooking?{1}", Scheme,
                string.Join("&", args.Where(a => a.Item2 != null).Select(a => a.Item1 + "=" + Uri.EscapeDataString(a.Item2))));
        }

        private static string Build(string module, string action, string key, string value, string anchor)
        {
            var link = string.Format("{0}://{1}/{2}?{3}={4}", Scheme, module, action, key, Uri.EscapeDataString(value ?? string.Empty));
            if (!string.IsNullOrEmpty(anchor))
                link += "&anchorName=" + Uri.EscapeDataString(anchor);
            return link;
        }
    }
}
