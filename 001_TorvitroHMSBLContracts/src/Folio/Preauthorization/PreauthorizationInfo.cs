/*
 * Summary of one preauthorization reference number. Amount counts plain preauthorizations only,
 * and AuthCode may be null.
 */
using System.Collections;
using System.Collections.Generic;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Folio.Preauthorization
{
    public class PreauthorizationInfo
    {
        public string PreauthorizationReferenceNumber { get; set; }
        public string AuthCode { get; set; }
        public decimal Amount { get; set; }
        public PreauthorizationStatus Status { get; set; }
        public IEnumerable<Transaction> Transactions { get; set; }
    }
}
