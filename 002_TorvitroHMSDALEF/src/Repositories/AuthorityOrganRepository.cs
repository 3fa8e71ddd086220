using System;
using System.Linq;
using System.Data.Entity;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class AuthorityOrganRepository : TorvitroRepository<AuthorityOrgan>, IAuthorityOrganRepository
    {
        public AuthorityOrgan GetByCode(string code)
        {
            // Exact match first; the dashed form is tried only when the code as given finds
            // nothing, so stored codes without a dash still match.
            var result = Data.FirstOrDefault(ao => ao.AuthorityOrganCode == code);
            // maybe we should normalize this code, adding a dash after the third digit
            if (result == null && !string.IsNullOrEmpty(code) && code.Length >= 3 && !code.Contains('-'))
            {
                // Inserts a dash after the third character, e.g. "123456" becomes "123-456"; a
                // three-character code becomes "123-".
                code = string.Concat(code.Substring(0, 3), '-', code.Substring(3));
                result = Data.FirstOrDefault(ao => ao.AuthorityOrganCode == code);
            }
            return result;
        }

        /// <summary> Ищет в базе все ЗО по введенному запросу (по коду или имени) </summary>
        /// <param name="query">Строка запроса, введенная пользователем.</param>
        /// <returns>Возвращает список всех ЗО, которым соответствует данный запрос.</returns>
        public AuthorityOrgan[] Find(string query)
        {
            // Empty or null input is rejected rather than returning every row, since
            // StartsWith("") would match all codes.
            if(string.IsNullOrEmpty(query)) throw new ArgumentNullException("query");

            // If the query is all digits and is more than 3 characters, make sure a dash is inserted after the 3rd digit
            if (query.All(char.IsDigit) && query.Length > 3)
                query = query.Substring(0, 3) + "-" + query.Substring(3);

            // Code matches by prefix, name by substring anywhere.
            return Data.Where(d => d.AuthorityOrganCode.StartsWith(query) || d.Name.Contains(query)).ToArray();
        }

        public AuthorityOrganRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
