using Quirco.Common.DAL;
using Quirco.Common.Entities;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICustomFieldRepository : IReadonlyPropertySpecificDictionaryRepository<CustomField>
    {
        IList<CustomField> GetCustomFieldsByPlacement(CustomFieldPlacement customFieldPlacement);
    }
}
