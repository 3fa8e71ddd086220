/*
 * Declares FolioPocket storage access, plus a list query keyed by a pocket id.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IFolioPocketRepository : IRepository<FolioPocket>
    {
        System.Collections.Generic.List<FolioPocket> GetByPocketId(long standartFolioPocketId);
    }
}
