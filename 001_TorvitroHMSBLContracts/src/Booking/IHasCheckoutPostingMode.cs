/*
 * Carries a settable checkout posting mode, and null leaves it unset.
 */
namespace Torvitro.HMS.BL.Contracts.Booking
{
    public interface IHasCheckoutPostingMode
    {
        GuestCheckoutPostingMode? CheckoutPostingMode { get; set; }
    }
}
