
/*
 * Reports whether a payment succeeded, with the language, the external order id and any error
 * message.
 */
namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    public class PaymentResult
    {
        public bool IsSuccess { get; set; }
        public string Language { get; set; }
        public string ExternalOrderId { get; set; }
        public string ErrorMessage { get; set; }

        public PaymentResult() { }
    }
}
