namespace Torvitro.HMS.DAL.EF.Repositories
{
	using Torvitro.HMS.DAL.Repositories;
	using Torvitro.HMS.Entities.Dictionaries;
	using Jalbebex.Common.DAL;
	using Jalbebex.Common.DAL.EF;
	using Jalbebex.Common.DAL.Merging;

	/// <summary>
	/// AccessArea repository implementation.
	/// </summary>
	public class AccessAreaRepository : ReadonlyPropertySpecificDictionaryRepository<AccessArea>,
	                                    IAccessAreaRepository
	{
		/// <summary>
		/// Access areas are read through the property-specific dictionary base, which scopes the
		/// list to a property.
		/// </summary>
		public AccessAreaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
			repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
