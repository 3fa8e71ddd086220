using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;
using Jalbebex.Common.EF;
using Jalbebex.Common.DAL.EF.Dictionaries;
using Jalbebex.Common.Entities.Dictionaries;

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
	}
}
