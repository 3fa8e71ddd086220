/*
 * Backs IServiceGroupRepository with ReadonlyPropertySpecificDictionaryRepository<ServiceGroup>,
 * which supplies every member; this class declares only a constructor.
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
    public class ServiceGroupRepository : ReadonlyPropertySpecificDictionaryRepository<ServiceGroup>, IServiceGroupRepository
    {
        /// <summary>
        /// Any change to how service groups are read belongs in the base class or a new override,
        /// since this constructor only forwards its arguments.
        /// </summary>
        public ServiceGroupRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
