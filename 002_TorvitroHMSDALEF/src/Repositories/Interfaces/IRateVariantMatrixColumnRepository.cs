/*
 * Declares the RateVariantMatrixColumn repository as the generic IRepository contract, with no
 * additions.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRateVariantMatrixColumnRepository : IRepository<RateVariantMatrixColumn>
    {
    }
}
