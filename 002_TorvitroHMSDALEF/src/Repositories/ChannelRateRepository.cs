using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Channels;
using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  /// <summary>
  /// Repository for ChannelRate mappings; storage and queries are inherited from
  /// TorvitroRepository.
  /// </summary>
  public class ChannelRateRepository : TorvitroRepository<ChannelRate>, IChannelRateRepository
  {
    public ChannelRateRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
