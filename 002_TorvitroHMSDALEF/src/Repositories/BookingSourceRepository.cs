/*
 * Exposes BookingSource dictionary entries through IBookingSourceRepository. All behaviour is
 * inherited from ReadonlyPropertySpecificDictionaryRepository, with no overrides or extra queries.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
	using Torvitro.HMS.DAL.Repositories;
	using Torvitro.HMS.Entities.Dictionaries;
	using Quirco.Common.DAL;
	using Quirco.Common.DAL.EF;
	using Quirco.Common.DAL.Merging;

	public class BookingSourceRepository : ReadonlyPropertySpecificDictionaryRepository<BookingSource>, IBookingSourceRepository
	{
		/// <summary>
		/// Only forwards the four injected dependencies to the base constructor.
		/// </summary>
		public BookingSourceRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
