using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  /// <summary>
  /// Repository for ChannelServiceItemVariant mappings; no custom queries, so all behaviour is the
  /// TorvitroRepository default.
  /// </summary>
  public class ChannelServiceItemVariantRepository : TorvitroRepository<ChannelServiceItemVariant>, IChannelServiceItemVariantRepository
  {
    public ChannelServiceItemVariantRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
