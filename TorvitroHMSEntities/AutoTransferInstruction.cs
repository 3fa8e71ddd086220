/*
 * Holds the settings of one automatic transfer from the folio FolioId. The destination can be
 * another folio, a pocket or a standard pocket, and the transfer can be tied to a transaction code
 * or type and a date span. Division mode and value, an optional limit and the running total go
 * with these, and InstructionOrder ranks the instruction among others. Status and InstructionType
 * hold its state and kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class AutoTransferInstruction : TaggedEntity
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        /// <summary>
        /// All three destination keys are nullable, so an instruction may leave any of folio,
        /// pocket or standard pocket unset.
        /// </summary>
        [DataMember]
        public long? DestinationFolioId { get; set; }

        [DataMember]
        public Folio DestinationFolio { get; set; }

        [DataMember]
        public long? DestinationPocketId { get; set; }

        [DataMember]
        public FolioPocket DestinationPocket { get; set; }

        [DataMember]
        public long? DestinationStandardFolioPocketId { get; set; }

        [DataMember]
        public StandardFolioPocket DestinationStandardFolioPocket { get; set; }

        /// <summary>
        /// The code and type keys are nullable too, so either link may be absent.
        /// </summary>
        [DataMember]
        public long? TransactionCodeId { get; set; }

        [DataMember]
        public TransactionCode TransactionCode { get; set; }

        [DataMember]
        public long? TransactionTypeId { get; set; }

        [DataMember]
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// DateFrom and DateTo are plain values; nothing in this class checks that DateFrom comes
        /// before DateTo.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }

        [DataMember]
        public DateTime DateTo { get; set; }

        [DataMember]
        public bool TransferAll { get; set; }

        [DataMember]
        public bool Invert { get; set; }

        [DataMember]
        public int InstructionOrder { get; set; }

        [DataMember]
        public TransferDivisionMode TransferDivisionMode { get; set; }

        [DataMember]
        public decimal DivisionValue { get; set; }

        /// <summary>
        /// Null leaves the limit unset, while DivisionValue always holds a number, zero by default.
        /// </summary>
        [DataMember]
        public decimal? Limit { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public AutoTransferInstructionType InstructionType { get; set; }

        /// <summary>
        /// Amount the instruction has transferred so far, in local currency.
        /// </summary>
        [DataMember]
        public decimal TotalAmountTransfered { get; set; }
    }
}
