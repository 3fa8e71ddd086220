/*
 * Declares the awaitable client view of the loyalty service. It inherits ILoyaltyService and adds
 * Task-returning twins whose Action and ReplyAction reuse the ILoyaltyService prefix and sync
 * operation names, so calls go out as the sync contract's messages. The twins mix host types, such
 * as GuestProfile and folio request containers, with CRM model types imported from
 * Checkpoint.Crm.Core. For that reason two different request types named ApplyPromoOffersRequest
 * are in scope, and each is qualified where it is used.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Checkpoint.Crm.Core.Commands;
using Checkpoint.Crm.Core.Models.Cards;
using Checkpoint.Crm.Core.Models.Customers;
using Checkpoint.Crm.Core.Models.Orders;
using Checkpoint.Crm.Core.Models.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Loyalty;

namespace Torvitro.HMS.BL.Contracts.Async
{
    /// <summary>
    /// Inheriting ILoyaltyService keeps the sync loyalty operations on the same channel as these
    /// awaitable twins.
    /// </summary>
    [ServiceContract]
    public interface ILoyaltyServiceAsync : ILoyaltyService
    {
        /// <summary>
        /// The Loyalty. prefix resolves through the enclosing namespace to
        /// Torvitro.HMS.BL.Contracts.Loyalty, which keeps it apart from the CRM command type of the
        /// same name; the request is sent wrapped in a folio container.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/ApplyPromoOffers", ReplyAction = "http://services.example/ILoyaltyService/ApplyPromoOffersResponse")]
        Task<FolioPromoOffersResponse> ApplyPromoOffersAsync(FolioServiceRequestWithContainer<Loyalty.ApplyPromoOffersRequest> request);

        /// <summary>
        /// Takes the CRM command type directly, with no folio container, unlike
        /// ApplyPromoOffersAsync.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/PreviewPromoOffers", ReplyAction = "http://services.example/ILoyaltyService/PreviewPromoOffersResponse")]
        Task<ApplyPromoOffersResponse> PreviewPromoOffersAsync(Checkpoint.Crm.Core.Commands.ApplyPromoOffersRequest request);

        /// <summary>
        /// Here the folio container wraps a bare int rather than a request object.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/GetApplicablePromoOffers", ReplyAction = "http://services.example/ILoyaltyService/GetApplicablePromoOffersResponse")]
        Task<ApplicablePromoOffersResponse> GetApplicablePromoOffersAsync(FolioServiceRequestWithContainer<int> request);

        [OperationContract(Action = "http://services.example/ILoyaltyService/GetTiers", ReplyAction = "http://services.example/ILoyaltyService/GetTiersResponse")]
        Task<TierList> GetTiersAsync();

        [OperationContract(Action = "http://services.example/ILoyaltyService/GetCard", ReplyAction = "http://services.example/ILoyaltyService/GetCardResponse")]
        Task<CardSlimModel> GetCardAsync(string cardNo);

        /// <summary>
        /// Sends a host GuestProfile and receives the CRM Customer model in reply.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/SyncCustomer", ReplyAction = "http://services.example/ILoyaltyService/SyncCustomerResponse")]
        Task<Customer> SyncCustomerAsync(GuestProfile customer);

        [OperationContract(Action = "http://services.example/ILoyaltyService/GetCustomer", ReplyAction = "http://services.example/ILoyaltyService/GetCustomerResponse")]
        Task<Customer> GetCustomerAsync(int customerId);

        /// <summary>
        /// Needs both the guest profile and a card, and the reply is a CardList rather than a
        /// single card.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/IssueCardForGuest", ReplyAction = "http://services.example/ILoyaltyService/IssueCardForGuestResponse")]
        Task<CardList> IssueCardForGuestAsync(GuestProfile guestProfile, Card card);

        [OperationContract(Action = "http://services.example/ILoyaltyService/FindCustomers", ReplyAction = "http://services.example/ILoyaltyService/FindCustomersResponse")]
        Task<CustomerList> FindCustomersAsync(CustomerFilter filter);

        [OperationContract(Action = "http://services.example/ILoyaltyService/ChargePoints", ReplyAction = "http://services.example/ILoyaltyService/ChargePointsResponse")]
        Task<AccountOperation> ChargePointsAsync(ChargePointsRequest request);

        /// <summary>
        /// Returns no data, so awaiting it only reports completion or a fault; ChargePointsAsync,
        /// by contrast, returns an AccountOperation.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/ChargePointsRevert", ReplyAction = "http://services.example/ILoyaltyService/ChargePointsRevertResponse")]
        Task ChargePointsRevertAsync(ChargePointsRevertRequest request);

        /// <summary>
        /// Looks up an order by property id plus a string number, not by a numeric id.
        /// </summary>
        [OperationContract(Action = "http://services.example/ILoyaltyService/GetOrder", ReplyAction = "http://services.example/ILoyaltyService/GetOrderResponse")]
        Task<Order> GetOrderAsync(long propertyId, string genericNo);

    }
}
