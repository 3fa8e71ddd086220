namespace Torvitro.HMS.DAL.EF.Repositories
{
	using DAL.Repositories;
	using Entities.Dictionaries;
	using Quirco.Common.DAL;
	using Quirco.Common.DAL.EF;
	using Quirco.Common.DAL.Merging;

	/// <summary>
	/// CleaningTypeConsumableMaterial repository implementation.
	/// </summary>
	public class CleaningTypeConsumableMaterialRepository : TorvitroRepository<CleaningTypeConsumableMaterial>, ICleaningTypeConsumableMaterialRepository
	{
		/// <summary>
		/// Unlike the property-specific dictionaries, this uses the general TorvitroRepository
		/// base.
		/// </summary>
		public CleaningTypeConsumableMaterialRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
