namespace Torvitro.HMS.BL.Contracts
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using Torvitro.HMS.BL.Contracts.OnlineAcquiring;

    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.WCF;
    using Quirco.Common.Infrastructure.WCF.Logging;

    #endregion

    /// <summary>
    /// WCF contract for online card acquiring; the user operations start payments, and the callback
    /// operations handle the bank's responses.
    /// </summary>
    [ServiceContract(Namespace = ServiceContractNamespace.Value)]
    [FaultContractBehavior]
    public interface IOnlineAcquiringService
    {
        #region For User

        /// <summary>
        ///     Отправить заказ на сервер эквайринга
        /// </summary>
        /// <param name="sendOrderRequest"> Модель запроса заказа </param>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        SendOrderResult SendOrder(SendOrderRequest sendOrderRequest);

        /// <summary>
        ///     Проверить кол-во незавершенных платежей на сервер Альфабанка и обработать
        /// </summary>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        void CheckPayments();

        #endregion

        #region For callback

        /// <summary>
        ///     Проверить статус заказа на сервере эквайринга
        /// </summary>
        /// <param name="orderStatusParams"> Параметры для получения статуса заказа </param>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        OrderStatusResult GetOrderStatus(OrderStatusRequest orderStatusParams);

        /// <summary>
        ///     Обработать заказ при успешном платеже
        /// </summary>
        /// <param name="paymentSuccessRequest"> Запрос на проведение платежа </param>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        OrderStatusResult PaymentSuccess(PaymentSuccessRequest paymentSuccessRequest);

        /// <summary>
        ///     Обработать заказ при ошибки
        /// </summary>
        /// <param name="paymentErrorRequest"> Запрос с параметрами от банка для ошибки из платежа </param>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        OrderStatusResult PaymentError(PaymentErrorRequest paymentErrorRequest);

        /// <summary>
        ///     Отправить запрос на возврат средств
        /// </summary>
        /// <param name="refundOrderRequest"> Запрос с параметрами, для отправки на возврат средств </param>
        /// <exception cref="KnownFault" />
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        RefundOrderResult RefundOrder(RefundOrderRequest refundOrderRequest);

        /// <summary>
        /// Вернуть ссылку-заготовку
        /// </summary>
        [OperationContract]
        string GetBaseHyperLink();

        /// <summary>
        /// Вернуть значение в бд по ключу
        /// </summary>
        [OperationContract]
        bool GetEnabled();

        /// <summary>
        /// Проверить корректность параметров из метода SuccessPaymentUrlCallback
        /// </summary>
        [OperationContract]
        [LogOperation]
        bool CheckSuccessParams(Dictionary<string, string> parameters);
        #endregion
    }
}
