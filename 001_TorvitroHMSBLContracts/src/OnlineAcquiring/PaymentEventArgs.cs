/*
 * Event arguments for payment events that wrap the order status, order number and external order
 * id in a PaymentEventData.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.OnlineAcquiring
{
    [DataContract]
    public class PaymentEventArgs : EventArgs
    {
        public PaymentEventArgs(PaymentEventData data)
        {
            // Rejects null at construction, so Data is never null on an instance built through
            // this constructor.
            this.Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        /// <summary>
        /// Property with a private setter, set solely by the constructor.
        /// </summary>
        [DataMember]
        public PaymentEventData Data { get; private set; }
    }

    public class PaymentEventData
    {
        public int OrderStatus { get; set; }

        public string OrderNumber { get; set; }

        public string ExternalOrderId { get; set; }
    }
}
