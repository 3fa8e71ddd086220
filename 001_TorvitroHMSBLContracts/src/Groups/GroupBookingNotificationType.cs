/*
 * Group booking notification kinds with no explicit values, so they run from 0 to 3.
 */
namespace Torvitro.HMS.BL.Contracts.Groups
{
    public enum GroupBookingNotificationType
    {
        CancelConfirmation,
        CancelReasonConfirmation,
        UnpostedTransactionsInClosed,
        GroupBookingCheckout
    }
}
