/*
 * Contracts for folio corrections, mass transfers and discounts. The correction response reports
 * whether data was saved, along with the correction transactions. The transfer request names a
 * property, the required source folios, an optional destination pocket and whether unprocessed
 * items move too. The discount request takes the required transactions and either a dictionary
 * discount id or a plain value.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.Entities.Validation;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public class CorrectTransactionsResponse
    {
        public bool IsSaved { get; set; }
        public Transaction[] CorrectionTransactions { get; set; }

        /// <summary>
        /// Leaves IsSaved false and CorrectionTransactions null.
        /// </summary>
        public CorrectTransactionsResponse()
        { }

        public CorrectTransactionsResponse(bool isSaved, Transaction[] correctionTransactions)
        {
            IsSaved = isSaved;
            CorrectionTransactions = correctionTransactions;
        }
    }

    [DataContract]
    public class MassTransferRequest : ValidatableEntity<long>
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        [Required]
        public long[] SourceFolioIds { get; set; }

        [DataMember]
        public long? DestinationStandardPocketId { get; set; }

        [DataMember]
        public bool TransferUnprocessed { get; set; }
    }

    [DataContract]
    public class AddDiscountRequest : ValidatableEntity<bool>
    {
        [DataMember]
        [Required]
        public Transaction[] Transactions { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public decimal? Discount { get; set; }

        /// <summary>
        /// Yields one result only when both discount inputs are null; setting either one passes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (DiscountId is null && Discount is null) // either discount from dictionary or absolute value use
                yield return new ValidationResult("Either discount amount either discount from dictionary should be specified");
        }
    }
}
