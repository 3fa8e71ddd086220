using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Company contact info storage; everything is inherited from TorvitroRepository, with the
    /// constructor passing its services through unchanged.
    /// </summary>
    public class CompanyContactInfoRepository : TorvitroRepository<CompanyContactInfo>, ICompanyContactInfoRepository
    {
        public CompanyContactInfoRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
