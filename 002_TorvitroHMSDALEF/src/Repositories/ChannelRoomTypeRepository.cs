/*
 * Provides ChannelRoomType entities through IChannelRoomTypeRepository. Every operation runs in
 * the TorvitroRepository base, which receives the four injected dependencies.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
  using DAL.Repositories;
  using Entities.Channels;
  using Quirco.Common.DAL;
  using Quirco.Common.DAL.EF;
  using Quirco.Common.DAL.Merging;

  /// <summary>
  /// Repository for ChannelRoomType mappings, relying wholly on TorvitroRepository for data access.
  /// </summary>
  public class ChannelRoomTypeRepository : TorvitroRepository<ChannelRoomType>, IChannelRoomTypeRepository
  {
    /// <summary>
    /// The constructor does nothing beyond handing its arguments to the base, and the class keeps
    /// no state.
    /// </summary>
    public ChannelRoomTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
