using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  using DAL.Repositories;
  using Entities.Channels;

  /// <summary>
  /// Repository for ChannelQuotaRate mappings, adding nothing beyond the TorvitroRepository base.
  /// </summary>
  public class ChannelQuotaRateRepository : TorvitroRepository<ChannelQuotaRate>, IChannelQuotaRateRepository
  {
    public ChannelQuotaRateRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
