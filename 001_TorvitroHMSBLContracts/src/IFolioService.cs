/*
 * Defines the WCF contract through which clients read, change and invoice hotel folios, along with
 * tax, auto-transfer, bank-exchange and currency operations. Lookups take plain keys or filters
 * and return entities or summary lists, while most changing operations take a FolioServiceRequest
 * or FolioServiceRequestWithContainer wrapper and return a FolioOperationResponse. Each operation
 * taking a FolioServiceRequestWithContainer also declares NotificationContainer and
 * ConfirmedContainer faults, so those operations can report notifications or confirmations to the
 * client as typed faults rather than as results. ServiceKnownType lists tell the data contract
 * serializer which concrete types may travel where a declared type is more general.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Bulk;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Inherits IServicesService and IExternalServicesService, so their operations are exposed on
    /// the same endpoint as the folio operations. A client gets a typed fault detail only for the
    /// types listed in that operation's FaultContract attributes, so an implementation throwing a
    /// new fault type needs a matching attribute here.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example")]
    [Quirco.Common.Infrastructure.WCF.FaultContractBehavior]
    public interface IFolioService : IServicesService, IExternalServicesService
    {
        /// <summary>
        /// Gets a folio based on its primary key.
        /// </summary>
        /// <param name="folioId">The primary key of the folio.</param>
        /// <param name="fullLoad">if set to <c>true</c> will preload everything related.</param>
        [OperationContract]
        [LogOperation]
        Torvitro.HMS.Entities.Folio GetFolioById(long folioId, bool fullLoad);

        /// <summary>
        /// Looks up a folio by its string number instead of the numeric key. The fullLoad flag has
        /// the same meaning as in GetFolioById.
        /// </summary>
        [OperationContract]
        [LogOperation]       
        Torvitro.HMS.Entities.Folio GetFolioByGenericNo(string genericNo, bool fullLoad);

        /// <summary>
        /// Finds a folio from the key of one of its transactions. Unlike the other single-folio
        /// lookups it takes no fullLoad flag, so callers cannot choose how much related data comes
        /// back.
        /// </summary>
        [OperationContract]
        [LogOperation]
        Torvitro.HMS.Entities.Folio GetFolioByTransactionId(long transactionId);

        /// <summary>
        /// Returns FolioInfo summaries rather than full Folio entities, and as a list, so a single
        /// room number can yield several folios or none.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<FolioInfo> GetFoliosByRoomNumber(string roomNumber);

        /// <summary>
        /// Searches the folios based on search criteria.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<FolioInfo> SearchFolios(SearchFolioFilter filter);

        /// <summary>
        /// Saves the folio. 
        /// </summary>
        /// <param name="folio">The folio.</param>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Folio>))]
        [LogOperation]
        Torvitro.HMS.Entities.Folio SaveFolio(Torvitro.HMS.Entities.Folio folio);

        /// <summary>
        /// Takes the same generic request wrapper as the changing operations, here carrying a bool
        /// payload, and returns the folio's MarketingData.
        /// </summary>
        [OperationContract]
        [LogOperation]
        MarketingData GetMarketingData(FolioServiceRequest<bool> request);

        /// <summary>
        /// Returns a tax schema key as a plain long. That value has the type ChangeTaxSchema
        /// expects for its newTaxSchema argument.
        /// </summary>
        [OperationContract]
        [LogOperation]
        long GetTaxSchemaId(FolioServiceRequest<bool> request);

        /// <summary>
        /// Adds the transaction. 
        /// </summary>
        /// <param name="svcRequest">The request.</param>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<AddTransactionRequest>))]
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
        FolioOperationResponse AddTransaction(FolioServiceRequestWithContainer<AddTransactionRequest> svcRequest);

        /// <summary>
        /// Follows the same pattern as AddTransaction but also declares validation faults typed on
        /// BookingModel and the Folio entity. A failed check on the booking or on the folio
        /// therefore reaches the client with that object as detail, not only with the
        /// AddPaymentRequest.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<AddPaymentRequest>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Folio>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [LogOperation]
        FolioOperationResponse AddPayment(FolioServiceRequestWithContainer<AddPaymentRequest> svcRequest);

        /// <summary>
        /// Uses the plain FolioServiceRequest without a container, and its only typed fault is the
        /// validation fault on the request. Notification and confirmation containers are not part
        /// of this operation's contract.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<DeleteTransactionsRequest>))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse DeleteTransactions(FolioServiceRequest<DeleteTransactionsRequest> request);

        /// <summary>
        /// Moves transactions using a request with a container. The fault list matches the other
        /// container-based transaction operations, so clients can handle TransferTransactions with
        /// the same fault handlers as AddTransaction.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<TransferTransactionsRequest>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse TransferTransactions(FolioServiceRequestWithContainer<TransferTransactionsRequest> request);

        /// <summary>
        /// The mass variant of transfer has the same fault and known-type lists as
        /// TransferTransactions and differs only in its request type.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<MassTransferRequest>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse MassTransfer(FolioServiceRequestWithContainer<MassTransferRequest> request);

        /// <summary>
        /// The payload is a bare list of Transaction, so any validation fault detail carries the
        /// whole list rather than a dedicated request object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<List<Transaction>>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse CorrectTransactions(FolioServiceRequestWithContainer<List<Transaction>> request);

        /// <summary>
        /// Posts transactions through a request with a container. The validation fault is typed on
        /// PostTransactionsRequest, matching the payload.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<PostTransactionsRequest>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse PostTransactions(FolioServiceRequestWithContainer<PostTransactionsRequest> request);

        /// <summary>
        /// Takes a plain request without a container, so no notification or confirmation faults are
        /// declared here. Validation failures are reported against the Folio entity rather than the
        /// submitted transactions.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Folio>))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse RevertPostedTransactions(FolioServiceRequest<List<Transaction>> request);

        /// <summary>
        /// Submits a fiscalization request for a transaction. The request has a container and
        /// declares the same notification, confirmation and known faults as the other
        /// container-based transaction operations.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<FiscalizationTransactionRequest>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse FiscalizeTransaction(FolioServiceRequestWithContainer<FiscalizationTransactionRequest> request);

        /// <summary>
        /// The payload is a list of CreditCardOperation, but the validation fault detail is a
        /// single CreditCardOperation, so a validation failure carries one operation, not the whole
        /// list.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<CreditCardOperation>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse RecordCreditCardOperation(FolioServiceRequestWithContainer<List<CreditCardOperation>> request);

        /// <summary>
        /// Has the same request shape, fault list and known-type list as the other container-based
        /// transaction operations, with an AddDiscountRequest as payload.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<PostTransactionsRequest>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        FolioOperationResponse AddDiscount(FolioServiceRequestWithContainer<AddDiscountRequest> request);

        /// <summary>
        /// Takes and returns the same BankExchangeImportModel type. A model this returns can
        /// therefore be passed directly to ImportBankExchange without conversion.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BankExchangeImportModel))]
        BankExchangeImportModel AnalyzeBankExchange(BankExchangeImportModel request);

        /// <summary>
        /// Has the same signature and fault list as AnalyzeBankExchange. It declares no validation
        /// fault, so data problems can only reach the client as KnownFault, NotificationContainer
        /// or ConfirmedContainer.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BankExchangeImportModel))]
        BankExchangeImportModel ImportBankExchange(BankExchangeImportModel request);

        /// <summary>
        /// Performs the bulk post charge operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<ReservationDto>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BulkPostChargeRequest>))]
        [FaultContract(typeof(ValidationFault<BulkPostChargeResponse>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BulkPostChargeResponse PerformBulkPostChargeOperation(BulkPostChargeRequest request);

        /// <summary>
        /// The parameter is typed as the interface IHasFolio, so the data contract serializer can
        /// deserialize only the concrete types listed here as known types. A caller sending any
        /// other implementation fails during deserialization, before the operation runs.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        FolioOperationResponse UpdateTransactionTaxes(IHasFolio folio);

        /// <summary>
        /// Returns the tax calculation for one transaction as an InvoiceTransaction. Its only typed
        /// fault is KnownFault, with no validation or notification faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        InvoiceTransaction CalculateTaxForTransaction(CalculateTransactionTaxRequest request);

        /// <summary>
        /// Receives the notification container as a separate argument instead of inside a request
        /// wrapper, alongside an IHasFolio and the new tax schema key. The known-type list exists
        /// for the same reason as in UpdateTransactionTaxes.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        FolioOperationResponse ChangeTaxSchema(IHasFolio folio, long newTaxSchema, NotificationContainer container);

        /// <summary>
        /// Creates or updates an instruction using a plain request without a container, yet still
        /// declares notification and confirmation faults. Its validation fault is typed on the
        /// AutoTransferInstruction itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<AutoTransferInstruction>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse CreateOrUpdateAutoTransferInstruction(FolioServiceRequest<AutoTransferInstruction> request);

        /// <summary>
        /// Declares only a validation fault typed on BookingModel and KnownFault, so validation
        /// failures name the booking rather than the instruction being deleted.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse DeleteAutoTransferInstruction(FolioServiceRequest<AutoTransferInstruction> request);

        /// <summary>
        /// Has the same contract as DeleteAutoTransferInstruction, with identical faults, known
        /// types and payload type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse AnnulateAutoTransferInstruction(FolioServiceRequest<AutoTransferInstruction> request);

        /// <summary>
        /// The payload is a list of exchange-rate keys. The result is a list of Transaction rather
        /// than a FolioOperationResponse, so the caller receives the affected transactions
        /// themselves.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        List<Transaction> CorrectExchangeRateForScheduledTransactionsNoSave(
            FolioServiceRequest<List<long>> currencyExchangeRateIds);

        /// <summary>
        /// Takes a property key and a Folio entity directly, with no request wrapper, and returns a
        /// Folio. Its only typed fault is KnownFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        Torvitro.HMS.Entities.Folio DryRunAutoTransfer(long propertyId, Torvitro.HMS.Entities.Folio folio);

        /// <summary>
        /// Creates the new invoice.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Invoice>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [LogOperation]
        CreateInvoiceResponse CreateNewInvoice(FolioServiceRequestWithContainer<CreateNewInvoiceRequest> request);

        /// <summary>
        /// Creates or updates the invoice.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<CreateUpdateInvoiceRequest>))]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Invoice>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse CreateUpdateInvoice(FolioServiceRequestWithContainer<CreateUpdateInvoiceRequest> request);

        /// <summary>
        /// Takes a dedicated request and returns the resulting Invoice entity. Validation failures
        /// carry an Invoice as detail.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Invoice>))]
        [LogOperation]
        Torvitro.HMS.Entities.Invoice GroupInvoiceTransactions(GroupInvoiceTransactionsRequest request);

        /// <summary>
        /// The invoice to cancel travels inside the container wrapper, while the InvoiceBlankAction
        /// is a second, separate argument. WCF serializes both as parts of the one message.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<Torvitro.HMS.Entities.Invoice>))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        [ServiceKnownType(typeof(FolioOperationResponse))]
        [LogOperation]
        FolioOperationResponse CancelInvoice(
            FolioServiceRequestWithContainer<Torvitro.HMS.Entities.Invoice> request,
            InvoiceBlankAction blankAction);

        /// <summary>
        /// Returns invoice blanks chosen by an InvoiceBlankFilter. No faults are declared, so
        /// errors reach the client only as untyped faults.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<InvoiceBlank> GetInvoiceBlanks(InvoiceBlankFilter filter);

        /// <summary>
        /// Returns InvoiceDto objects rather than Invoice entities, chosen by an InvoiceFilter.
        /// Like GetInvoiceBlanks, it declares no faults.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<InvoiceDto> GetInvoices(InvoiceFilter filter);

        /// <summary>
        /// Returns the converted amount as a decimal. KnownFault is its only typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        decimal ConvertCurrency(ConvertCurrencyRequest request);
    }
}
