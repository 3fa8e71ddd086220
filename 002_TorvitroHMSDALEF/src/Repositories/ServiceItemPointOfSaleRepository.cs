/*
 * Supplies IServiceItemPointOfSaleRepository for ServiceItemPointOfSale entities entirely through
 * TorvitroRepository<ServiceItemPointOfSale>, with no members added.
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
    public class ServiceItemPointOfSaleRepository : TorvitroRepository<ServiceItemPointOfSale>, IServiceItemPointOfSaleRepository
    {
        /// <summary>
        /// Passes the unit of work, merger, context factory and number generator straight to the
        /// base constructor and does nothing else.
        /// </summary>
        public ServiceItemPointOfSaleRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
