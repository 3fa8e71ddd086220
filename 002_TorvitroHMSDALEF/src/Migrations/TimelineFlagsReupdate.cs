using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using Common.Logging;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TimelineFlagsReupdate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimelineFlagsReupdate));

        protected static ILog Log = LogManager.GetLogger<TimelineFlagsReupdate>();

        string IMigrationMetadata.Id
        {
            get { return "201903062318302_Timeline-Flags-Reupdate"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {

            Log.Info("Clear [OrderInRegular] and [OrderInAll] columns...");
            Sql(@"
UPDATE ReservationTimeline
SET 
	OrderInRegular = 0,
	OrderInAll = 0
");

            Log.Info("Updating [OrderInRegular] column...");
            Sql(@"
UPDATE rt
SET OrderInRegular = x.rn
FROM ReservationTimeline AS rt
JOIN (
	SELECT
		rt.Id,
		CASE
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom) = 1
				AND ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom DESC) = 1
				THEN 3
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom) = 1
				THEN 1
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom DESC) = 1
				THEN 2
			ELSE 0
		END AS rn
	FROM ReservationTimeline AS rt
	JOIN Reservation AS r ON r.Id = rt.ReservationId
	WHERE StayType = 0
		AND (
				rt.DateRange_DateTimeFrom BETWEEN ISNULL(r.ActualArrivalDate, r.ArrivalDate) AND ISNULL(r.ActualDepartureDate, r.DepartureDate) 
				OR rt.IsProcessed = 1
		)
) AS x ON x.Id = rt.Id
");

            Log.Info("Updating [OrderInAll] column...");
            Sql(@"
UPDATE rt
SET OrderInAll = x.rn
FROM ReservationTimeline AS rt
JOIN (
	SELECT
		rt.Id,
		CASE
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom) = 1
				AND ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom DESC) = 1
				THEN 3
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom) = 1
				THEN 1
			WHEN ROW_NUMBER() OVER (PARTITION BY rt.ReservationId ORDER BY rt.DateRange_DateTimeFrom DESC) = 1
				THEN 2
			ELSE 0
		END AS rn
	FROM ReservationTimeline AS rt
	JOIN Reservation AS r ON r.Id = rt.ReservationId
	WHERE (
			rt.DateRange_DateTimeFrom BETWEEN ISNULL(r.ActualArrivalDate, r.ArrivalDate) AND ISNULL(r.ActualDepartureDate, r.DepartureDate) 
			OR rt.IsProcessed = 1
		)
) AS x ON x.Id = rt.Id
");
        }
        
        public override void Down()
        {
        }
    }
}
