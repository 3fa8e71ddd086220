/*
 * Describes one contract attached to a folio. It records its ContractType role, number, title,
 * validity range, active flag and order, plus an optional rate. Its commission is an amount
 * measured in a DiscountUnit.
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
    public class Contract : TaggedEntity
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        /// <summary>
        /// A nullable RateId lets a contract carry no rate.
        /// </summary>
        [DataMember]
        public long? RateId { get; set; }

        [DataMember]
        public Rate Rate { get; set; }

        /// <summary>
        /// Takes one of Company, Payer or Agent.
        /// </summary>
        [DataMember]
        public ContractType Type { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public OpenDateRange Range { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// ComissionAmount has meaning only together with ComissionUnit below.
        /// </summary>
        [DataMember]
        public decimal ComissionAmount { get; set; }

        [DataMember]
        public DiscountUnit ComissionUnit { get; set; }
    }
}
