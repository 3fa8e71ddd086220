/*
 * A named outside source of guest profiles. It searches using already-filtered profiles plus a
 * filter, and post-processes single profiles.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    public interface IExternalClientsSource
    {
        Task<IEnumerable<GuestProfile>> FindGuestProfilesAsync(ICollection<GuestProfile> preFiltered,
            GuestProfileFilter filter);

        GuestProfile PostProcessClient(GuestProfile profile);

        string SourceName { get; }
    }
}
