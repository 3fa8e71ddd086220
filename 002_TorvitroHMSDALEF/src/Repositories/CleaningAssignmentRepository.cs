/*
 * Fetches cleaning assignments by a list of ids through the inherited Data query; the constructor
 * only passes its four dependencies to the TorvitroRepository base.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    using Shared;
    using Entities;

    [DontLogChanges]
    public class CleaningAssignmentRepository : TorvitroRepository<CleaningAssignment>, ICleaningAssignmentRepository
    {
        public List<CleaningAssignment> GetList(List<long> ids)
        {
            // The id filter runs in the query. Each matching row comes back once even if its id
            // repeats, and an empty list returns an empty list. There is no ordering, so results
            // follow whatever order the database returns.
            return Data
                .Where(a => ids.Contains(a.Id))
                .ToList();
        }

        public CleaningAssignmentRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
