/*
 * Declares a second Rate contract over plain IRepository, whose code and system-code lookups take
 * no property id, plus another load by rate id.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRateRepositoryEx : IRepository<Rate>
    {
        Rate GetByCode(string code);

        Rate GetBySystemCode(string code);

        Rate GetByIdAvoidCache(long rateId);
    }
}
