/*
 * Request to post a payment to a folio, with transaction code, amount, optional source and
 * destination pockets, card operation details, invoice and detailed transactions. Attributes
 * require a transaction code id and a payment name, limit Amount to ±1e16 and cap UniqueId at 40
 * characters. Validate adds rules that depend on the transaction code, which the caller has to
 * place in the validation context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Entities.Validation;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class AddPaymentRequest : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        [FkRequired(ErrorMessage = "AddPaymentRequest_TransactionCodeId_Код_платежной_транзакции_должен_быть_задан")]
        public long TransactionCodeId{ get; set; }

        [DataMember]
        [Quirco.Common.Entities.DataAnnotations.Required(ErrorMessage = "AddPaymentRequest_PaymentName_Название_платежа_должно_быть_задано")]
        public string PaymentName { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        [Range(-1e16, 1e16, ErrorMessage = "Сумма платежа имеет слишком большое значение")]
        public decimal Amount { get; set; }

        [DataMember]
        public long? FolioPocketId { get; set; }

        [DataMember]
        public long? DestinationPocketId { get; set; }

        [DataMember]
        public string SourceTransactionName { get; set; }

        [DataMember]
        public string DestinationTransactionName { get; set; }

        [DataMember]
        public CreditCardOperation CreditCardOperation { get; set; }

        [DataMember]
        public string PreauthReferenceNumber { get; set; }

        [DataMember]
        public string AuthCode { get; set; }

        [DataMember]
        public string ExternalTransactionId { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string CardHash { get; set; }

        [DataMember]
        public Entities.Invoice Invoice { get; set; }

        [DataMember]
        public Transaction[] DetailedTransactions { get; set; }

        [DataMember]
        public bool SaveImmediately { get; set; }

        [DataMember]
        public DateTime? PaymentDate { get; set; }

        [DataMember]
        public long? BusinessUnitId { get; set; }

        [DataMember]
        [MaxLength(40)]
        public string UniqueId { get; set; }

        [DataMember]
        public PaymentKind? PaymentKind { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var result = new List<ValidationResult>();
            // The TransactionCode entity is read from the validation context, not looked up by
            // TransactionCodeId.
            var tranCode = validationContext.GetValidationParameter<TransactionCode>();

            // With no code supplied, a nonzero TransactionCodeId throws because the code-based
            // rules cannot run, while an id of 0 returns an empty list.
            if (tranCode is null)
            {
                if (TransactionCodeId != 0)
                    throw new InvalidOperationException("TransactionCode should be passed to validation procedure");
                else
                    return result;
            }

            // Each call passes a condition, the shared result list, a message and the member it is
            // reported on, and each condition describes the rejected case, as its message shows.
            // This one rejects revenue codes and codes with no payment type.
            UpdateValidationError(() => tranCode.IsRevenue || !tranCode.PaymentType.HasValue,
                result, Loc("It is impossible to make a payment with a non-payment code"), nameof(TransactionCodeId));
            // An exchange payment needs a destination pocket.
            UpdateValidationError(() => tranCode.PaymentType == Entities.Dictionaries.PaymentType.Exchange &&
                !DestinationPocketId.HasValue, result, Loc("Choose a recipient"), nameof(DestinationPocketId));
            // For a pre-authorization code the amount must be positive: 0 and negative amounts
            // each get their own message on Amount.
            UpdateValidationError(() => tranCode.EquiringOperation == EquiringOperation.AuthPreauth &&
                Amount == 0, 
                result, "Нулевая предавторизация невозможна", nameof(Amount));
            UpdateValidationError(() => tranCode.EquiringOperation == EquiringOperation.AuthPreauth &&
               Amount < 0,
               result, "Возврат по предавторизации невозможен, воспользуйтесь коррекцией", nameof(Amount));
            // For a pre-authorization confirm with a reference number, a negative amount is
            // rejected. Without the reference number this rule does not fire.
            UpdateValidationError(() => tranCode.EquiringOperation == EquiringOperation.PreauthConfirm &&
              !string.IsNullOrEmpty(PreauthReferenceNumber) && Amount < 0,
              result, "Для операций с предавторизациями возврат невозможен", nameof(Amount));

            return result;
        }
    }
}
