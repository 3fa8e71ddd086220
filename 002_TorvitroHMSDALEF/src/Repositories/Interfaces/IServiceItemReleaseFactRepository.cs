using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IServiceItemReleaseFactRepository : IRepository<ServiceItemReleaseFact>
    {
        List<ServiceItemReleaseFactDto> GetListByFilter(ServiceItemReleaseFactFilter filter, bool includeGuestsFromShare);
    }
}
