/*
 * Lists the commission records of one company profile; the constructor only forwards its
 * dependencies to the base.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    using Entities;

    public class CompanyComissionRepository : TorvitroRepository<CompanyComission>, ICompanyComissionRepository
    {
        public List<CompanyComission> GetComissionsForAgent(long id)
        {
            // The id is compared with CompanyProfileId, not the commission's own Id; an unknown
            // profile yields an empty list.
            return Data.Where(cc => cc.CompanyProfileId == id).ToList();
        }

        public CompanyComissionRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
