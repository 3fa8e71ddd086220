/*
 * Converts a contract entity into a printable form. Enum values are rendered as their member
 * names, the validity dates are lifted from the optional range, and the rate is resolved into a
 * dictionary DTO through the registry.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Folio
{
    public class PrintableContractDto
    {
        /// <summary>
        /// When contract.Range is null, both DateTimeFrom and DateTimeTo come out null rather than
        /// throwing.
        /// </summary>
        public static PrintableContractDto Map(IDictionaryRegistry dictionaries, Contract contract)
        {
            return new PrintableContractDto
            {
                Type = contract.Type.ToString(),

                GenericNo = contract.GenericNo,
                Title = contract.Title,
                DateTimeFrom = contract.Range?.DateTimeFrom,
                DateTimeTo = contract.Range?.DateTimeTo,
                Rate = dictionaries.GetDto<Rate>(contract.RateId),
                Order = contract.Order,
                ComissionAmount = contract.ComissionAmount,
                ComissionUnit = contract.ComissionUnit.ToString()
            };
        }

        /// <summary>
        /// Holds the contract type enum's ToString result, which is the member name; ComissionUnit
        /// is rendered the same way.
        /// </summary>
        public string Type { get; set; }

        public string GenericNo { get; set; }
        public string Title { get; set; }
        public DateTime? DateTimeFrom { get; set; }
        public DateTime? DateTimeTo { get; set; }
        public Shared.DictionaryEntityDto Rate { get; set; }
        public int Order { get; set; }
        public decimal ComissionAmount { get; set; }
        public string ComissionUnit { get; set; }
    }
}
