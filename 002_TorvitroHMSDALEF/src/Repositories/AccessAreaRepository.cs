/*
 * Provides data access for AccessArea dictionary entries through IAccessAreaRepository. All
 * querying and saving come from the ReadonlyPropertySpecificDictionaryRepository base, and this
 * class adds no members of its own.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
	using Torvitro.HMS.DAL.Repositories;
	using Torvitro.HMS.Entities.Dictionaries;
	using Quirco.Common.DAL;
	using Quirco.Common.DAL.EF;
	using Quirco.Common.DAL.Merging;

	/// <summary>
	/// AccessArea repository implementation.
	/// </summary>
	public class AccessAreaRepository : ReadonlyPropertySpecificDictionaryRepository<AccessArea>,
	                                    IAccessAreaRepository
	{
		/// <summary>
		/// The unit of work, merger, context factory and number generator pass to the base
		/// unchanged, and no state is kept here.
		/// </summary>
		public AccessAreaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
			repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
