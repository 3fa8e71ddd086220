/*
 * Returns the fiscalization queue items matched by a query.
 */
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    public class FiscalizationQueueResponse
    {
        public FiscalizationQueue[] QueueItems { get; set; }
    }
}
