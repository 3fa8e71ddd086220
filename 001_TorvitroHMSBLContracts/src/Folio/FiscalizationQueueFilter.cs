/*
 * Criteria for listing fiscalization queue items by property, workstation, date range, folio,
 * transaction, item ids and statuses; each one is nullable or an array.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public class FiscalizationQueueFilter
    {
        public long? PropertyId { get; set; }
        public long? WorkstationId { get; set; }
        public DateRange DateRange { get; set; }
        public long? FolioId { get; set; }
        public long? TransactionId { get; set; }
        public long[] ItemIds { get; set; }
        public FiscalizationQueueStatus[] Statuses { get; set; }
    }
}
