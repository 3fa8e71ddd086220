/*
 * Declares CleaningAssignment storage access, plus a bulk fetch that takes a list of ids and
 * returns a list.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICleaningAssignmentRepository : IRepository<CleaningAssignment>
    {
        List<CleaningAssignment> GetList(List<long> ids);
    }
}
