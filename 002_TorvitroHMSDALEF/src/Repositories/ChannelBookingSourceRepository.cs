/*
 * Makes ChannelBookingSource entities available to callers of IChannelBookingSourceRepository. It
 * is built on TorvitroRepository with the same four injected dependencies that the neighbouring
 * repositories take.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  /// <summary>
  /// Repository for ChannelBookingSource mappings; every operation comes from the
  /// TorvitroRepository base class.
  /// </summary>
  public class ChannelBookingSourceRepository : TorvitroRepository<ChannelBookingSource>, IChannelBookingSourceRepository
  {
    /// <summary>
    /// The unit of work, merger, context factory and number generator are handed to the base
    /// unchanged, and no fields are kept here.
    /// </summary>
    public ChannelBookingSourceRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
