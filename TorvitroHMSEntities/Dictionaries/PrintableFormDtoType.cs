/*
 * Data sources for printable forms, numbered implicitly from Unknown = 0 with no aliases;
 * inserting a member shifts the stored value of every later one.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Data a printable form is built from.
    /// </summary>
    public enum PrintableFormDtoType
    {
        Unknown,
        BookingFolio,
        GroupBookingInfo,
        GroupBooking_Common,
        GroupBooking_Short,
        GuestProfile,
        CompanyProfile,
        CompanyProfileFolio,
        CompanyProfileWithTransactions,
        Invoice,
        GuestInvoice,
        CompanyInvoice,
        GroupInvoice,
        Account
    }
}
