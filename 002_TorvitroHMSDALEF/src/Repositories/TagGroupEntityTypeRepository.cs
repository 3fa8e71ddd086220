/*
 * Gives TagGroupEntityType rows the generic TorvitroRepository behaviour under the
 * ITagGroupEntityTypeRepository contract and adds no members of its own; the constructor only
 * hands its four dependencies to that base.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TagGroupEntityTypeRepository : TorvitroRepository<TagGroupEntityType>, ITagGroupEntityTypeRepository
    {
        public TagGroupEntityTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
