/*
 * Serves CancellationReason dictionary entries through ICancellationReasonRepository. Every query
 * and save comes from the ReadonlyPropertySpecificDictionaryRepository base.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
	using Torvitro.HMS.DAL.Repositories;
	using Torvitro.HMS.Entities.Dictionaries;
	using Quirco.Common.DAL;
	using Quirco.Common.DAL.EF;
	using Quirco.Common.DAL.Merging;

	public class CancellationReasonRepository : ReadonlyPropertySpecificDictionaryRepository<CancellationReason>, ICancellationReasonRepository
	{
		/// <summary>
		/// Passes all four dependencies straight to the base, and the class holds nothing itself.
		/// </summary>
		public CancellationReasonRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
