/*
 * Runs three raw SQL updates over ReservationTimeline rows of reservations with Status 'OUT',
 * logging before each; no schema changes, and Down does nothing.
 */
using System.Data.Entity.Migrations;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class TimeLineUpdateOrder : DbMigration
    {
        public override void Up()
        {
            Log.Info("Обновляется признак выезда во всех таймлайнах...");
            // On the actual departure date of processed rows, OrderInAll 0 becomes 2 and 1 becomes
            // 3; rows already at 2 or 3 are excluded, so a rerun changes nothing.
            this.Sql(@"
UPDATE rt
SET OrderInAll = CASE OrderInAll WHEN 0 THEN 2 WHEN 1 THEN 3 ELSE OrderInAll END
FROM ReservationTimeline AS rt
JOIN Reservation AS r ON
	r.Id = rt.ReservationId
WHERE r.[Status] = 'OUT'
	AND rt.[Date] = CAST(r.ActualDepartureDate AS DATE)
	AND rt.OrderInAll NOT IN (2,3)
	AND rt.IsProcessed = 1");

            Log.Info("Обновляется признак выезда в обычных таймлайнах (не РЗ/ПВ)...");
            // Same mapping for OrderInRegular, limited to rows with StayType 0.
            this.Sql(@"
UPDATE rt 
SET OrderInRegular = CASE OrderInRegular WHEN 0 THEN 2 WHEN 1 THEN 3 ELSE OrderInRegular END
FROM ReservationTimeline AS rt
JOIN Reservation AS r ON
	r.Id = rt.ReservationId
WHERE r.[Status] = 'OUT'
	AND rt.[Date] = CAST(r.ActualDepartureDate AS DATE)
	AND rt.OrderInRegular NOT IN (2,3)
	AND rt.IsProcessed = 1
	AND rt.StayType = 0
");

            Log.Info("Обновляются таймлайны с датой позже даты выезда...");
            // Rows dated after the departure day, or unprocessed on any date, get 4 in both
            // columns; the first two updates never touch unprocessed rows.
            this.Sql(@"
UPDATE rt 
SET 
	OrderInRegular = 4,
	rt.OrderInAll = 4
FROM ReservationTimeline AS rt
JOIN Reservation AS r ON
	r.Id = rt.ReservationId
WHERE r.[Status] = 'OUT'
	AND (
		rt.[Date] > CAST(r.ActualDepartureDate AS DATE)
		OR rt.IsProcessed = 0
	)
");
        }

        private static readonly Common.Logging.ILog Log = Common.Logging.LogManager.GetLogger<TimeLineUpdateOrder>();
        
        public override void Down()
        {
        }
    }
}
