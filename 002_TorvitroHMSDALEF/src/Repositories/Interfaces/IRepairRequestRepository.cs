using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRepairRequestRepository : IRepository<RepairRequest>
    {
        List<RepairRequest> GetByFilter(RepairRequestFilter filter);
    }
}
