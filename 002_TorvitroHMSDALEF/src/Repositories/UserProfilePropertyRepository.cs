/*
 * Provides UserProfileProperty link entities through IUserProfilePropertyRepository. All storage
 * and query behaviour is inherited as-is from the TorvitroRepository base class.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
  using DAL.Repositories;
  using Entities;
  using Quirco.Common.DAL;
  using Quirco.Common.DAL.EF;
  using Quirco.Common.DAL.Merging;

  /// <summary>
  /// Repository for UserProfileProperty links, with behaviour inherited unchanged from
  /// TorvitroRepository.
  /// </summary>
  public class UserProfilePropertyRepository : TorvitroRepository<UserProfileProperty>, IUserProfilePropertyRepository
  {
    /// <summary>
    /// The four dependencies are forwarded to the base unchanged, and the class adds no fields or
    /// overrides.
    /// </summary>
    public UserProfilePropertyRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }
  }
}
