using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.OnlineAcquiring;

namespace Torvitro.HMS.BL.Contracts.Async
{

    /// <summary>
    /// Async counterpart of IOnlineAcquiringService; its Action strings must stay equal to the
    /// synchronous contract's.
    /// </summary>
    [ServiceContract()]
    public interface IOnlineAcquiringServiceAsync : IOnlineAcquiringService
    {

        /// <summary>
        /// Notify SBER about paying
        /// </summary>
        /// <param name="sendOrderRequest">SendOrderRequest</param>
        /// <returns>SendOrderResult</returns>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/SendOrder", ReplyAction = "http://services.example/IOnlineAcquiringService/SendOrderResponse")]
        Task<SendOrderResult> SendOrderAsync(SendOrderRequest sendOrderRequest);

        /// <summary>
        /// Periodically called, check open payments status
        /// </summary>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/CheckPayments", ReplyAction = "http://services.example/IOnlineAcquiringService/CheckPaymentsResponse")]
        Task CheckPaymentsAsync();

        /// <summary>
        /// Get SBER order status
        /// </summary>
        /// <param name="orderStatusParams">OrderStatusRequest</param>
        /// <returns>OrderStatusResult</returns>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/GetOrderStatus", ReplyAction = "http://services.example/IOnlineAcquiringService/GetOrderStatusResponse")]
        Task<OrderStatusResult> GetOrderStatusAsync(OrderStatusRequest orderStatusParams);

        /// <summary>
        /// Notify SBER about payment success
        /// </summary>
        /// <param name="paymentSuccessRequest">PaymentSuccessRequest</param>
        /// <returns>OrderStatusResult</returns>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/PaymentSuccess", ReplyAction = "http://services.example/IOnlineAcquiringService/PaymentSuccessResponse")]
        Task<OrderStatusResult> PaymentSuccessAsync(PaymentSuccessRequest paymentSuccessRequest);

        /// <summary>
        /// Notify SBER about payment error
        /// </summary>
        /// <param name="paymentErrorRequest">PaymentErrorRequest</param>
        /// <returns>OrderStatusResult</returns>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/PaymentError", ReplyAction = "http://services.example/IOnlineAcquiringService/PaymentErrorResponse")]
        Task<OrderStatusResult> PaymentErrorAsync(PaymentErrorRequest paymentErrorRequest);

        /// <summary>
        /// Request SBER to Unblock or Refund a payment
        /// </summary>
        /// <param name="refundOrderRequest">RefundOrderRequest</param>
        /// <returns>RefundOrderResult</returns>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/RefundOrder", ReplyAction = "http://services.example/IOnlineAcquiringService/RefundOrderResponse")]
        Task<RefundOrderResult> RefundOrderAsync(RefundOrderRequest refundOrderRequest);

        /// <summary>
        /// Get URL for opwn payment page
        /// </summary>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/GetBaseHyperLink", ReplyAction = "http://services.example/IOnlineAcquiringService/GetBaseHyperLinkResponse")]
        Task<string> GetBaseHyperLinkAsync();

        /// <summary>
        ///  Get whether online payment is available and enabled
        /// </summary>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/GetEnabled", ReplyAction = "http://services.example/IOnlineAcquiringService/GetEnabledResponse")]
        Task<bool> GetEnabledAsync();

        /// <summary>
        /// Validate success request parameters
        /// </summary>
        [OperationContract(Action = "http://services.example/IOnlineAcquiringService/CheckSuccessParams", ReplyAction = "http://services.example/IOnlineAcquiringService/CheckSuccessParamsResponse")]
        Task<bool> CheckSuccessParamsAsync(Dictionary<string, string> parameters);
    }
}
