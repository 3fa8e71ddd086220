/*
 * Repository contract for service item release facts that adds a filtered list of DTOs, optionally
 * including guests from a share.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IServiceItemReleaseFactRepository : IRepository<ServiceItemReleaseFact>
    {
        List<ServiceItemReleaseFactDto> GetListByFilter(ServiceItemReleaseFactFilter filter, bool includeGuestsFromShare);
    }
}
