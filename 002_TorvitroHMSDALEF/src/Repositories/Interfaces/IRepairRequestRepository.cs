/*
 * Declares RepairRequest storage access, plus a list query driven by a RepairRequestFilter.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRepairRequestRepository : IRepository<RepairRequest>
    {
        List<RepairRequest> GetByFilter(RepairRequestFilter filter);
    }
}
