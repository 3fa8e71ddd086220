/*
 * Gives IChannelQuotaRateRepository callers access to ChannelQuotaRate entities. Storage, merging
 * and querying all live in the TorvitroRepository base that this class extends.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  using DAL.Repositories;
  using Entities.Channels;

  /// <summary>
  /// Repository for ChannelQuotaRate mappings, adding nothing beyond the TorvitroRepository base.
  /// </summary>
  public class ChannelQuotaRateRepository : TorvitroRepository<ChannelQuotaRate>, IChannelQuotaRateRepository
  {
    /// <summary>
    /// Forwards its four dependencies to the base without change, and keeps no state of its own.
    /// </summary>
    public ChannelQuotaRateRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
