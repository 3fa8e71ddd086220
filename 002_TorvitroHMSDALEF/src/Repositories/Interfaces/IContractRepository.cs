/*
 * Declares the Contract repository as the generic IRepository contract, with no additions.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IContractRepository : IRepository<Contract>
    {
    }
}
