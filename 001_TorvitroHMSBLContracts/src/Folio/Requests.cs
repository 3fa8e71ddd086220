/*
 * Defines the data-contract messages that folio operations exchange. The requests pair a folio
 * owner, typed as IHasFolio, with an operation payload; the responses carry affected transactions
 * and per-transaction failures. The KnownType lists name the concrete IHasFolio types (booking,
 * group booking, guest and company profile) so DataContractSerializer can handle the
 * interface-typed Model. A new owner type therefore has to be added to each list.
 * FolioServiceRequestWithContainer also carries a NotificationContainer, and confirmations are
 * recorded on it through WithConfirmation.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.EF;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    [KnownType(typeof(BookingModel))]
    [KnownType(typeof(GroupBookingModel))]
    [KnownType(typeof(GuestProfile))]
    [KnownType(typeof(CompanyProfile))]
    public class FolioOperationResponse
    {
        [DataMember]
        public Torvitro.HMS.Entities.Transaction[] AffectedTransactions { get; set; }

        [DataMember]
        public IHasFolio Model { get; set; }

        [DataMember]
        public bool DataSaved { get; set; }

        /// <summary>
        /// Because of params, a call that passes no transactions gives an empty array, not null.
        /// DataSaved defaults to false.
        /// </summary>
        public FolioOperationResponse(IHasFolio model, bool dataSaved = false, params Torvitro.HMS.Entities.Transaction[] transactions)
        {
            Model = model;
            DataSaved = dataSaved;
            AffectedTransactions = transactions;
        }

        /// <summary>
        /// Leaves Model and AffectedTransactions null and DataSaved false.
        /// </summary>
        public FolioOperationResponse()
        {
        }
    }

    [DataContract]
    [KnownType(typeof(BookingModel))]
    [KnownType(typeof(GroupBookingModel))]
    [KnownType(typeof(GuestProfile))]
    [KnownType(typeof(CompanyProfile))]
    public class FolioServiceRequest<TRequest> : ServiceRequest<IHasFolio, TRequest>
    {
        /// <summary>
        /// The private setter means PropertyId is set only by the constructor or by the serializer
        /// through DataMember.
        /// </summary>
        [DataMember]
        public long PropertyId { get; private set; }

        public FolioServiceRequest(long propertyId, IHasFolio model, TRequest request):
            base(model, request)
        {
            PropertyId = propertyId;
        }
    }

    [DataContract]
    [KnownType(typeof(BookingModel))]
    [KnownType(typeof(GroupBookingModel))]
    [KnownType(typeof(GuestProfile))]
    [KnownType(typeof(CompanyProfile))]
    [KnownType(typeof(NotificationContainer<BookingModel>))]
    [KnownType(typeof(NotificationContainer<GroupBookingModel>))]
    [KnownType(typeof(NotificationContainer<GuestProfile>))]
    [KnownType(typeof(NotificationContainer<CompanyProfile>))]
    [KnownType(typeof(NotificationContainer<FolioOperationResponse>))]
    [KnownType(typeof(ConfirmedContainer))]    
    public class FolioServiceRequestWithContainer<TRequest> : FolioServiceRequest<TRequest>
    {
        [DataMember]
        public NotificationContainer Container { get; private set; }

        /// <summary>
        /// The container is stored as given; WithConfirmation calls into it, so it needs a non-null
        /// container.
        /// </summary>
        public FolioServiceRequestWithContainer(long propertyId, IHasFolio model, TRequest request, NotificationContainer container) : 
            base(propertyId, model, request)
        {
            Container = container;
        }

        /// <summary>
        /// Marks the notification on the existing container and returns this same object, not a
        /// copy. The call can be chained, and the change is visible through every reference to this
        /// request.
        /// </summary>
        public FolioServiceRequestWithContainer<TRequest> WithConfirmation(Notification notification)
        {
            this.Container.MarkAsReviewed(notification);
            return this;
        }
    }

    [DataContract]
    public class FolioOwnerInfo
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public FolioType OwnerType { get; set; }
    }

    /// <summary>
    /// Lets a bare Folio stand in as an IHasFolio, so folio operations can run without an owner
    /// model.
    /// </summary>
    [DataContract]
    public class FolioWrapper : IHasFolio, IEntity
    {
        public FolioWrapper()
        {
        }

        public FolioWrapper(Torvitro.HMS.Entities.Folio folio)
        {
            this.Folio = folio;
        }

        /// <summary>
        /// FolioId is computed from Folio and is not a DataMember. It throws when Folio is null, as
        /// it is after the parameterless constructor.
        /// </summary>
        public long? FolioId => Folio.Id;

        [DataMember]
        public Torvitro.HMS.Entities.Folio Folio { get; private set; }
    }

    [DataContract]
    public class GroupInvoiceTransactionsRequest
    {
        [DataMember]
        public Entities.Invoice Invoice { get; set; }

        [DataMember]
        public bool GroupByCodeAndName { get; set; }

        [DataMember]
        public List<InvoiceTransaction> TransactionsToGroup { get; set; }

        public GroupInvoiceTransactionsRequest()
        {
        }


    }

    [DataContract]
    public class DeleteTransactionsRequest
    {
        [DataMember]
        public List<Transaction> Transactions { get; set; }

        public DeleteTransactionsRequest()
        {
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes to that list show through this
        /// request.
        /// </summary>
        public DeleteTransactionsRequest(List<Transaction> transactions)
        {
            Transactions = transactions;
        }
    }

    [DataContract]
    public class FiscalizationTransactionRequest : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        public long? FiscalPrinterId { get; set; }

        [DataMember]
        public FiscalState OperationState { get; set; }

        [DataMember]
        public string TerminalSerialNo { get; set; }

        [DataMember]
        public string FiscalDocumentNo { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public string EmailOrPhone { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // The condition holds when the state is Done or Closed and FiscalDocumentNo is null or
            // empty; the error is then tied to FiscalDocumentNo. Any other state passes with no
            // number.
            this.UpdateValidationError(() => (this.OperationState == FiscalState.Done
                || this.OperationState == FiscalState.Closed) && string.IsNullOrEmpty(this.FiscalDocumentNo),
                results,
                "A check number is missing".Loc(),
                nameof(this.FiscalDocumentNo));
            return results;
        }

        /// <summary>
        /// These values fill TerminalSerialNo and FiscalDocumentNo on a manual check confirmation.
        /// Because "n/a" is not empty, a Done or Closed request carrying it passes the check-number
        /// rule above.
        /// </summary>
        public static readonly string TerminalSerialNoWhenManualCheckConfirmation = "Manual";
        public static readonly string FiscalDocumentNoWhenManualCheckConfirmation = "n/a";
    }

    [DataContract]
    public class PostTransactionsRequest
    {
        [DataMember]
        public List<Transaction> Transactions { get; set; }

        public PostTransactionsRequest()
        {
        }

        /// <summary>
        /// Keeps the caller's list by reference, as DeleteTransactionsRequest does.
        /// </summary>
        public PostTransactionsRequest(List<Transaction> transactions)
        {
            Transactions = transactions;
        }
    }

    /// <summary>
    /// Pairs a transaction with the message explaining why its operation failed. A batch reports
    /// these through TransactionOperationsResponse.FailedTransactions.
    /// </summary>
    [DataContract]
    public class TransactionOperationFailure
    {
        public TransactionOperationFailure()
        {
        }

        public TransactionOperationFailure(Transaction transaction, string errorMessage)
        {
            Transaction = transaction;
            ErrorMessage = errorMessage;
        }

        [DataMember]
        public Transaction Transaction { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    public class TransactionOperationsResponse<T>
    {
        public TransactionOperationsResponse()
        {
        }

        /// <summary>
        /// Starts with an empty failure list, so FailedTransactions is not null. The parameterless
        /// constructor leaves it null.
        /// </summary>
        public TransactionOperationsResponse(T model) : this(model, new List<TransactionOperationFailure>())
        {
        }
        public TransactionOperationsResponse(T model, List<TransactionOperationFailure> failedTransactions)
        {
            Model = model;
            FailedTransactions = failedTransactions;
        }


        [DataMember]
        public T Model { get; set; }

        [DataMember]
        public List<TransactionOperationFailure> FailedTransactions { get; set; }

    }

    [DataContract]
    public class TransferTransactionsRequest : ValidatableEntity<long>
    {
        [Required]
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public List<Transaction> Transactions { get; set; }

        [DataMember]
        public AutoTransferInstruction Instruction { get; set; }

        [DataMember]
        public decimal? CurrencyLimit { get; set; }


        public TransferTransactionsRequest()
        {  
        }
    }

    [DataContract]
    public class FolioPocketInfo
    {
        [DataMember]
        public long? StandardFolioPocketId { get; set; }
        [DataMember]
        public long FolioPocketId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }
        [DataMember]
        public decimal? CreditLimitAmount { get; set; }
    }

}
