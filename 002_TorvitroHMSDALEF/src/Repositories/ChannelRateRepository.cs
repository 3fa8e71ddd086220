/*
 * Serves ChannelRate entities to IChannelRateRepository callers. It is wired to the
 * TorvitroRepository base with the usual unit of work, merger, context factory and number
 * generator.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  /// <summary>
  /// Repository for ChannelRate mappings; storage and queries are inherited from
  /// TorvitroRepository.
  /// </summary>
  public class ChannelRateRepository : TorvitroRepository<ChannelRate>, IChannelRateRepository
  {
    /// <summary>
    /// Only passes the injected dependencies on to the base constructor, and holds no fields.
    /// </summary>
    public ChannelRateRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
