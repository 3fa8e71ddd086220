using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.EF;
using Quirco.Common.DAL.EF.Dictionaries;
using Quirco.Common.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF
{
	/// <summary>
	/// Dictionary repository for entities that are both dictionary entries and stateful; adds
	/// nothing to the base and only forwards its dependencies.
	/// </summary>
	public class TorvitroDictionaryRepository<T> : DictionaryRepository<T>
		where T : class, IDictionaryEntity, IStatefulEntity
	{
		public TorvitroDictionaryRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
			: base(context, merger, contextFactory, genericNumberGenerator)
		{
		}

		/// <summary>
		/// The unit of work as the hotel context, so repositories reach its sets directly.
		/// </summary>
		protected new TorvitroContext Context => (TorvitroContext)base.Context;
	}
}
