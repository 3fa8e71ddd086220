/*
 * Booking item with a display name; GetRequest copies GenericNo, StartingBlankId, InvoiceTypeId
 * and WithoutBlank into a plain request, leaving FullName out.
 */
using Torvitro.HMS.BL.Contracts.Booking;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class SyncVouchersSharedBookingItem: SyncVouchersSharedBookingItemRequest
    {
        public string FullName { get; set; }

        public SyncVouchersSharedBookingItemRequest GetRequest()
        {
            return new SyncVouchersSharedBookingItemRequest
            {
                GenericNo = GenericNo,
                StartingBlankId = StartingBlankId,
                InvoiceTypeId = InvoiceTypeId,
                WithoutBlank = WithoutBlank
            };
        }

    }
}
