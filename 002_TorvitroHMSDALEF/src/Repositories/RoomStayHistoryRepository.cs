/*
 * Looks up the stay history row for a room and shared booking that is still open, meaning it has
 * no end date.
 */
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	public class RoomStayHistoryRepository: TorvitroRepository<RoomStayHistory>, IRoomStayHistoryRepository
	{
		public RoomStayHistory Get(long roomId, long? sharedBookingId)
		{
			// There is no ordering, so if several open rows share this room and booking, which one
			// comes back is not defined; returns null when none is open.
			return Data.FirstOrDefault(x => x.RoomId == roomId && x.SharedBookingId == sharedBookingId && x.DateEnd == null);
		}

		public RoomStayHistoryRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
