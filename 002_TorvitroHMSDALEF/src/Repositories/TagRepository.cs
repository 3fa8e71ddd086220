/*
 * Dictionary repository for tags that adds a lookup of every tag whose group carries a given
 * system code.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TagRepository : ReadonlyPropertySpecificDictionaryRepository<Tag>, ITagRepository
    {
        public List<Tag> GetByTagGroupSystemCode(string systemCode)
        {
            // The filter goes through the TagGroup navigation inside the query. A code that
            // matches no group returns an empty list, not null.
            return Data.Where(x => x.TagGroup.SystemCode == systemCode).ToList();
        }

        public TagRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
