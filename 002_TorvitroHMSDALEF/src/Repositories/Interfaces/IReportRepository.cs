using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReportRepository : IRepository<Report>
    {
    }
}
