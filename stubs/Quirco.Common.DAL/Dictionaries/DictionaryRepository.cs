// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.Dictionaries): a cached repository of coded dictionary entries.
using System.Linq;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Dictionaries;

namespace Quirco.Common.DAL.EF.Dictionaries
{
    public class DictionaryRepository<T> : CachedRepository<T> where T : class, IDictionaryEntity
    {
        public DictionaryRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>The first cached entry with this code, or null.</summary>
        public virtual T GetByCode(string code)
        {
            return GetAll().FirstOrDefault(e => e.Code == code);
        }

        public virtual T GetBySystemCode(string code)
        {
            return GetAll().FirstOrDefault(e => e.SystemCode == code);
        }
    }
}
