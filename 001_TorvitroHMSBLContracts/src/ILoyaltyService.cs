/*
 * Declares the WCF contract for loyalty operations: applying and previewing promo offers, listing
 * the offers that apply to a folio request, reading tiers, cards, customers and orders, syncing a
 * guest profile as a customer, issuing cards, searching customers, and charging points or
 * reverting a charge. Types from the Checkpoint.Crm.Core namespaces appear directly in many
 * signatures, so clients of this contract depend on that model. Every operation carries
 * [LogOperation], and all except PreviewPromoOffers declare a KnownFault fault contract.
 */
namespace Torvitro.HMS.BL.Contracts
{
    #region Using Directives

    using System.ServiceModel;

    using Torvitro.HMS.BL.Contracts.Folio;
    using Torvitro.HMS.BL.Contracts.Loyalty;
    using Torvitro.HMS.BL.Contracts.Booking;
    using Torvitro.HMS.BL.Contracts.Groups;
    using Torvitro.HMS.Entities;

    using Checkpoint.Crm.Core.Commands;
    using Checkpoint.Crm.Core.Models.Cards;
    using Checkpoint.Crm.Core.Models.Customers;
    using Checkpoint.Crm.Core.Models.Orders;
    using Checkpoint.Crm.Core.Models.Shared;

    using Quirco.Common.Infrastructure.Confirmations;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.WCF;
    using Quirco.Common.Infrastructure.WCF.Logging;

    #endregion

    [ServiceContract(Namespace = ServiceContractNamespace.Value)]
    [FaultContractBehavior]
    public interface ILoyaltyService
    {
        /// <summary>
        /// The request type is written as Loyalty.ApplyPromoOffersRequest because a class of the
        /// same name is imported from Checkpoint.Crm.Core.Commands; the ServiceKnownType entries
        /// let the serializer carry booking, group booking, guest, company and folio objects where
        /// less specific types are declared, and the NotificationContainer faults cover each of
        /// those owner types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<Loyalty.ApplyPromoOffersRequest>))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioPromoOffersResponse ApplyPromoOffers(FolioServiceRequestWithContainer<Loyalty.ApplyPromoOffersRequest> request);

        /// <summary>
        /// Takes and returns the Checkpoint.Crm.Core types directly and, unlike ApplyPromoOffers,
        /// declares no fault contracts.
        /// </summary>
        [OperationContract]
        [LogOperation]
        ApplyPromoOffersResponse PreviewPromoOffers(Checkpoint.Crm.Core.Commands.ApplyPromoOffersRequest request);

        /// <summary>
        /// Uses the same known types and notification faults as ApplyPromoOffers with an int as the
        /// payload; the folio fault names Torvitro.HMS.Entities.Folio in full because inside this
        /// namespace a bare Folio resolves to the Torvitro.HMS.BL.Contracts.Folio namespace.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Folio>))]
        ApplicablePromoOffersResponse GetApplicablePromoOffers(FolioServiceRequestWithContainer<int> request);

        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        TierList GetTiers();

        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        CardSlimModel GetCard(string cardNo);

        /// <summary>
        /// Takes a local GuestProfile and returns a Checkpoint Customer, while GetCustomer looks a
        /// customer up by an int id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        Customer SyncCustomer(GuestProfile customer);

        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        Customer GetCustomer(int customerId);

        /// <summary>
        /// Needs both the guest profile and the card; the reply is a CardList, and a card that
        /// fails validation comes back as ValidationFault&lt;Card&gt;.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<Card>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        CardList IssueCardForGuest(GuestProfile guestProfile, Card card);


        [OperationContract]
        [FaultContract(typeof(ValidationFault<Card>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        CustomerList FindCustomers(CustomerFilter filter);

        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        AccountOperation ChargePoints(ChargePointsRequest request);

        /// <summary>
        /// Has its own request type and returns nothing, so its caller learns of failure only
        /// through a fault such as KnownFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        void ChargePointsRevert(ChargePointsRevertRequest request);
        
        /// <summary>
        /// Looks an order up by a property id together with a genericNo string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        Order GetOrder(long propertyId, string genericNo);
    }
}
