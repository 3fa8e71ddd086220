/*
 * Declares CompanyComission storage access, plus a list query that returns the commission records
 * for one agent id.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICompanyComissionRepository : IRepository<CompanyComission>
    {
        List<CompanyComission> GetComissionsForAgent(long id);
    }
}
