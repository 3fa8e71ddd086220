using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICleaningAssignmentRepository : IRepository<CleaningAssignment>
    {
        List<CleaningAssignment> GetList(List<long> ids);
    }
}
