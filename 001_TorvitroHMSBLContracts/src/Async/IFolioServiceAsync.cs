/*
 * Declares the Task-returning WCF operations that a client awaits to read and change folios. They
 * cover loading and searching folios, adding, moving, correcting, posting and fiscalizing
 * transactions and payments, auto-transfer instructions, invoices, currency conversion and service
 * items. Each operation sets an explicit Action and ReplyAction made of a contract name and an
 * operation name without the Async suffix, so the SOAP action on the wire does not follow the C#
 * method name. Because the interface inherits IFolioService, IServicesService and
 * IExternalServicesService, anything implementing or proxying it must also carry all of their
 * members.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Bulk;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Async
{
	/// <summary>
	/// ServiceContract exposes the interface to WCF, and the Action values set on each operation
	/// replace the action URIs WCF would otherwise build from the contract and method names.
	/// </summary>
	[ServiceContract]
	public interface IFolioServiceAsync: IFolioService, IServicesService, IExternalServicesService
	{
		#region Async methods

		#region Folio data/setup

		/// <summary>
		/// The arguments are serialized into the request message, and the task completes with the
		/// folio the service sends back; a fault returned by the service surfaces as an exception
		/// when the task is awaited.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetFolioById", ReplyAction = "http://vendor.example/IFolioService/GetFolioByIdResponse")]
		Task<Torvitro.HMS.Entities.Folio> GetFolioByIdAsync(long folioId, bool fullLoad);

		/// <summary>
		/// Same reply type as the lookup above, but keyed by the generic number string instead of
		/// the numeric folio id.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetFolioByGenericNo", ReplyAction = "http://vendor.example/IFolioService/GetFolioByGenericNoResponse")]
		Task<Torvitro.HMS.Entities.Folio> GetFolioByGenericNoAsync(string genericNo, bool fullLoad);

		/// <summary>
		/// Takes only a transaction id and returns a whole Folio, so the caller needs no folio id
		/// to reach the folio holding that transaction.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetFolioByTransactionId", ReplyAction = "http://vendor.example/IFolioService/GetFolioByTransactionIdResponse")]
		Task<Torvitro.HMS.Entities.Folio> GetFolioByTransactionIdAsync(long transactionId);

		/// <summary>
		/// Returns FolioInfo summaries rather than full Folio entities, and a room number can match
		/// several of them, hence the list.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetFoliosByRoomNumber", ReplyAction = "http://vendor.example/IFolioService/GetFoliosByRoomNumberResponse")]
		Task<List<FolioInfo>> GetFoliosByRoomNumberAsync(string roomNumber);

		/// <summary>
		/// All search criteria travel in one SearchFolioFilter object, so adding a criterion
		/// changes that type rather than this signature.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/SearchFolios", ReplyAction = "http://vendor.example/IFolioService/SearchFoliosResponse")]
		Task<List<FolioInfo>> SearchFoliosAsync(SearchFolioFilter filter);

		/// <summary>
		/// The folio argument is serialized, so changes made by the service never reach the
		/// caller's instance; the caller must use the returned folio.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/SaveFolio", ReplyAction = "http://vendor.example/IFolioService/SaveFolioResponse")]
		Task<Torvitro.HMS.Entities.Folio> SaveFolioAsync(Torvitro.HMS.Entities.Folio folio);

		
		/// <summary>
		/// Reuses the FolioServiceRequest wrapper with a bool payload, the same request shape as
		/// GetTaxSchemaIdAsync below.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetMarketingData", ReplyAction = "http://vendor.example/IFolioService/GetMarketingDataResponse")]
		Task<MarketingData> GetMarketingDataAsync(FolioServiceRequest<bool> request);

		/// <summary>
		/// Returns only the numeric schema id, the same long type that ChangeTaxSchemaAsync takes
		/// as newTaxSchema.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetTaxSchemaId", ReplyAction = "http://vendor.example/IFolioService/GetTaxSchemaIdResponse")]
		Task<long> GetTaxSchemaIdAsync(FolioServiceRequest<bool> request);

		#endregion

		#region Running folio actions

		
		/// <summary>
		/// Most changing operations in this region take a FolioServiceRequestWithContainer and
		/// return the shared FolioOperationResponse envelope; changing a wrapper type changes the
		/// message shape, so client and service must be updated together.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/AddTransaction", ReplyAction = "http://vendor.example/IFolioService/AddTransactionResponse")]
		Task<FolioOperationResponse> AddTransactionAsync(FolioServiceRequestWithContainer<AddTransactionRequest> svcRequest);

		
		[OperationContract(Action = "http://vendor.example/IFolioService/AddPayment", ReplyAction = "http://vendor.example/IFolioService/AddPaymentResponse")]
		Task<FolioOperationResponse> AddPaymentAsync(FolioServiceRequestWithContainer<AddPaymentRequest> svcRequest);

		/// <summary>
		/// Unlike its neighbours, this takes the plain FolioServiceRequest wrapper rather than the
		/// WithContainer one.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/DeleteTransactions", ReplyAction = "http://vendor.example/IFolioService/DeleteTransactionsResponse")]
		Task<FolioOperationResponse> DeleteTransactionsAsync(FolioServiceRequest<DeleteTransactionsRequest> request);

		/// <summary>
		/// Has its own request type, separate from MassTransferRequest below, though both return
		/// the same envelope.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/TransferTransactions", ReplyAction = "http://vendor.example/IFolioService/TransferTransactionsResponse")]
		Task<FolioOperationResponse> TransferTransactionsAsync(FolioServiceRequestWithContainer<TransferTransactionsRequest> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/MassTransfer", ReplyAction = "http://vendor.example/IFolioService/MassTransferResponse")]
		Task<FolioOperationResponse> MassTransferAsync(FolioServiceRequestWithContainer<MassTransferRequest> request);

		/// <summary>
		/// The payload is a bare list of Transaction entities rather than a dedicated request type.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CorrectTransactions", ReplyAction = "http://vendor.example/IFolioService/CorrectTransactionsResponse")]
		Task<FolioOperationResponse> CorrectTransactionsAsync(FolioServiceRequestWithContainer<List<Transaction>> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/PostTransactions", ReplyAction = "http://vendor.example/IFolioService/PostTransactionsResponse")]
		Task<FolioOperationResponse> PostTransactionsAsync(FolioServiceRequestWithContainer<PostTransactionsRequest> request);

		/// <summary>
		/// Pairs with PostTransactionsAsync but uses the plain wrapper and takes the transactions
		/// themselves as its payload.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/RevertPostedTransactions", ReplyAction = "http://vendor.example/IFolioService/RevertPostedTransactionsResponse")]
		Task<FolioOperationResponse> RevertPostedTransactionsAsync(FolioServiceRequest<List<Transaction>> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/FiscalizeTransaction", ReplyAction = "http://vendor.example/IFolioService/FiscalizeTransactionResponse")]
		Task<FolioOperationResponse> FiscalizeTransactionAsync(FolioServiceRequestWithContainer<FiscalizationTransactionRequest> request);

		/// <summary>
		/// Several credit card operations can be recorded in one call, since the payload is a list.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/RecordCreditCardOperation", ReplyAction = "http://vendor.example/IFolioService/RecordCreditCardOperationResponse")]
		Task<FolioOperationResponse> RecordCreditCardOperationAsync(FolioServiceRequestWithContainer<List<CreditCardOperation>> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/AddDiscount", ReplyAction = "http://vendor.example/IFolioService/AddDiscountResponse")]
		Task<FolioOperationResponse> AddDiscountAsync(FolioServiceRequestWithContainer<AddDiscountRequest> request);

		/// <summary>
		/// Takes and returns the same BankExchangeImportModel type, as does
		/// ImportBankExchangeAsync, so the model returned here can be passed straight into the
		/// import call.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/AnalyzeBankExchange", ReplyAction = "http://vendor.example/IFolioService/AnalyzeBankExchangeResponse")]
		Task<BankExchangeImportModel> AnalyzeBankExchangeAsync(BankExchangeImportModel request);

		[OperationContract(Action = "http://vendor.example/IFolioService/ImportBankExchange", ReplyAction = "http://vendor.example/IFolioService/ImportBankExchangeResponse")]
		Task<BankExchangeImportModel> ImportBankExchangeAsync(BankExchangeImportModel request);

		/// <summary>
		/// Uses its own request and response types instead of the folio wrappers and
		/// FolioOperationResponse.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/PerformBulkPostChargeOperation", ReplyAction = "http://vendor.example/IFolioService/PerformBulkPostChargeOperationResponse")]
		Task<BulkPostChargeResponse> PerformBulkPostChargeOperationAsync(BulkPostChargeRequest request);

		

		/// <summary>
		/// Takes an IHasFolio directly, with no request wrapper around it.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/UpdateTransactionTaxes", ReplyAction = "http://vendor.example/IFolioService/UpdateTransactionTaxesResponse")]
		Task<FolioOperationResponse> UpdateTransactionTaxesAsync(IHasFolio folio);

		/// <summary>
		/// Returns an InvoiceTransaction built from the request instead of the operation envelope.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CalculateTaxForTransaction", ReplyAction = "http://vendor.example/IFolioService/CalculateTaxForTransactionResponse")]
		Task<InvoiceTransaction> CalculateTaxForTransactionAsync(CalculateTransactionTaxRequest request);

		/// <summary>
		/// Has three separate parameters, which WCF packs into one request message body.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/ChangeTaxSchema", ReplyAction = "http://vendor.example/IFolioService/ChangeTaxSchemaResponse")]
		Task<FolioOperationResponse> ChangeTaxSchemaAsync(IHasFolio folio, long newTaxSchema, NotificationContainer container);

		/// <summary>
		/// Shares FolioServiceRequest&lt;AutoTransferInstruction&gt; with the delete and annul
		/// operations below, so all three send the same message shape.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CreateOrUpdateAutoTransferInstruction", ReplyAction = "http://vendor.example/IFolioService/CreateOrUpdateAutoTransferInstructionResponse")]
		Task<FolioOperationResponse> CreateOrUpdateAutoTransferInstructionAsync(FolioServiceRequest<AutoTransferInstruction> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/DeleteAutoTransferInstruction", ReplyAction = "http://vendor.example/IFolioService/DeleteAutoTransferInstructionResponse")]
		Task<FolioOperationResponse> DeleteAutoTransferInstructionAsync(FolioServiceRequest<AutoTransferInstruction> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/AnnulateAutoTransferInstruction", ReplyAction = "http://vendor.example/IFolioService/AnnulateAutoTransferInstructionResponse")]
		Task<FolioOperationResponse> AnnulateAutoTransferInstructionAsync(FolioServiceRequest<AutoTransferInstruction> request);

		/// <summary>
		/// The payload is a list of currency exchange rate ids, and the reply is a list of
		/// transactions rather than the envelope.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CorrectExchangeRateForScheduledTransactionsNoSave", ReplyAction = "http://vendor.example/IFolioService/CorrectExchangeRateForScheduledTransactionsNoSaveResponse")]
		Task<List<Transaction>> CorrectExchangeRateForScheduledTransactionsNoSaveAsync(FolioServiceRequest<List<long>> currencyExchangeRateIds);

		/// <summary>
		/// Sends a property id with a whole folio and receives a Folio back as the result.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/DryRunAutoTransfer", ReplyAction = "http://vendor.example/IFolioService/DryRunAutoTransferResponse")]
		Task<Torvitro.HMS.Entities.Folio> DryRunAutoTransferAsync(long propertyId, Torvitro.HMS.Entities.Folio folio);

		#endregion

		#region Invoices
		/// <summary>
		/// Unlike CreateUpdateInvoiceAsync, this replies with a CreateInvoiceResponse instead of
		/// FolioOperationResponse.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CreateNewInvoice", ReplyAction = "http://vendor.example/IFolioService/CreateNewInvoiceResponse")]
		Task<CreateInvoiceResponse> CreateNewInvoiceAsync(FolioServiceRequestWithContainer<CreateNewInvoiceRequest> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/CreateUpdateInvoice", ReplyAction = "http://vendor.example/IFolioService/CreateUpdateInvoiceResponse")]
		Task<FolioOperationResponse> CreateUpdateInvoiceAsync(FolioServiceRequestWithContainer<CreateUpdateInvoiceRequest> request);

		[OperationContract(Action = "http://vendor.example/IFolioService/GroupInvoiceTransactions", ReplyAction = "http://vendor.example/IFolioService/GroupInvoiceTransactionsResponse")]
		Task<Torvitro.HMS.Entities.Invoice> GroupInvoiceTransactionsAsync(GroupInvoiceTransactionsRequest request);

		/// <summary>
		/// blankAction is a second parameter outside the request wrapper, so it travels beside the
		/// wrapped invoice in the message.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/CancelInvoice", ReplyAction = "http://vendor.example/IFolioService/CancelInvoiceResponse")]
		Task<FolioOperationResponse> CancelInvoiceAsync(FolioServiceRequestWithContainer<Torvitro.HMS.Entities.Invoice> request, InvoiceBlankAction blankAction);

		/// <summary>
		/// Filter-driven read operations: they return lists and change nothing in their signatures'
		/// types.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/GetInvoiceBlanks", ReplyAction = "http://vendor.example/IFolioService/GetInvoiceBlanksResponse")]
		Task<List<InvoiceBlank>> GetInvoiceBlanksAsync(InvoiceBlankFilter filter);

		[OperationContract(Action = "http://vendor.example/IFolioService/GetInvoices", ReplyAction = "http://vendor.example/IFolioService/GetInvoicesResponse")]
		Task<List<InvoiceDto>> GetInvoicesAsync(InvoiceFilter filter);

		

		#endregion

		#region Utility methods
		/// <summary>
		/// Replies with a bare decimal rather than a response object.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IFolioService/ConvertCurrency", ReplyAction = "http://vendor.example/IFolioService/ConvertCurrencyResponse")]
		Task<decimal> ConvertCurrencyAsync(ConvertCurrencyRequest request);

		
		#endregion

		#region ServiceManager

		/// <summary>
		/// These Actions use the IServicesService prefix rather than IFolioService, matching the
		/// inherited IServicesService contract.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IServicesService/AddServiceItem", ReplyAction = "http://vendor.example/IServicesService/AddServiceItemResponse")]
		Task<FolioOperationResponse> AddServiceItemAsync(FolioServiceRequest<AddServiceRequest> addRequest);

		/// <summary>
		/// Returns the same AddServiceRequest type it receives, so the result can be handed on to
		/// AddServiceItemAsync.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IServicesService/RefreshServiceItem", ReplyAction = "http://vendor.example/IServicesService/RefreshServiceItemResponse")]
		Task<AddServiceRequest> RefreshServiceItemAsync(FolioServiceRequest<AddServiceRequest> refreshRequest);

		[OperationContract(Action = "http://vendor.example/IServicesService/DeleteServiceItem", ReplyAction = "http://vendor.example/IServicesService/DeleteServiceItemResponse")]
		Task<FolioOperationResponse> DeleteServiceItemAsync(FolioServiceRequest<DeleteServiceRequest> deleteRequest);

		#endregion

		#endregion
	}
}
