/*
 * Provides ISeasonCodeRepository for SeasonCode by inheriting
 * ReadonlyPropertySpecificDictionaryRepository<SeasonCode> with no additions.
 */
using System.Linq.Expressions;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using System.Data.Entity;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class SeasonCodeRepository: ReadonlyPropertySpecificDictionaryRepository<SeasonCode>, ISeasonCodeRepository
    {
        /// <summary>
        /// Takes the usual four repository dependencies and hands them unchanged to the base
        /// constructor; nothing is stored or checked at this level.
        /// </summary>
        public SeasonCodeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
          : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
