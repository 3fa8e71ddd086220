/*
 * Wraps an array of order status results from a payment check.
 */
namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    public class CheckPaymentsResult
    {
        public OrderStatusResult[] OrderStatusResults { get; set; }

        public CheckPaymentsResult() { }
    }
}
