/*
 * Declares the Channel repository as the generic IRepository contract, with no additions.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Channels;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IChannelRepository : IRepository<Channel>
    {
    }
}
