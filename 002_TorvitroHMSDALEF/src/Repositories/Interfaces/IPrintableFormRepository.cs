/*
 * Declares the PrintableForm repository as the generic IRepository contract, with no additions.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPrintableFormRepository : IRepository<PrintableForm>
    {
    }
}
