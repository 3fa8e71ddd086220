/*
 * Generic data contracts that bundle a model with a request object. The second type also carries a
 * notification container typed to the same model, so the container's type follows TModel.
 */
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts
{
    [DataContract]
    public class ServiceRequest<TModel, TRequest>
    {
        [DataMember]
        public TModel Model { get; set; }

        [DataMember]
        public TRequest Request { get; set; }

        /// <summary>
        /// Leaves Model and Request at their default values.
        /// </summary>
        public ServiceRequest()
        {
        }

        public ServiceRequest(TModel model, TRequest request)
        {
            Model = model;
            Request = request;
        }
    }

    [DataContract]
    public class ServiceRequestWithContainer<TModel, TRequest>
    {
        [DataMember]
        public TModel Model { get; set; }

        [DataMember]
        public NotificationContainer<TModel> NotificationContainer { get; set; }

        [DataMember]
        public TRequest Request { get; set; }

        public ServiceRequestWithContainer()
        {
        }

        /// <summary>
        /// Stores all three arguments as given and checks none of them for null.
        /// </summary>
        public ServiceRequestWithContainer(TModel model, TRequest request, NotificationContainer<TModel> container)
        {
            Model = model;
            Request = request;
            NotificationContainer = container;
        }
    }
}
