
/*
 * Pairs an external order id with an error message text.
 */
namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    public class CreatePaymentSuccessErrorRequest
    {
        public string ExternalOrderId { get; set; }
        public string ErrorMessage { get; set; }
        public CreatePaymentSuccessErrorRequest() { }
    }
}
