using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICompanyComissionRepository : IRepository<CompanyComission>
    {
        List<CompanyComission> GetComissionsForAgent(long id);
    }
}
