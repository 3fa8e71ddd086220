namespace Torvitro.HMS.DAL.EF.Migrations
{
	using Common.Logging;
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
    
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class TimelineFlags : DbMigration, IMigrationMetadata
	{
		protected static readonly ILog Log = LogManager.GetLogger<TimelineFlags>();

		private readonly ResourceManager Resources = new ResourceManager(typeof(TimelineFlags));

		string IMigrationMetadata.Id
		{
			get { return "201810231326086_Timeline-Flags"; }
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
			Log.Info("Running heavy migration... Adding columns to timelines...");

			AddColumn("dbo.ReservationTimeline", "StayNight", c => c.Int(nullable: false));
			AddColumn("dbo.ReservationTimeline", "OrderInRegular", c => c.Int(nullable: false));
			AddColumn("dbo.ReservationTimeline", "OrderInAll", c => c.Int(nullable: false));
			AddColumn("dbo.ReservationTimeline", "Date", c => c.DateTime(nullable: false));

			Log.Info("Updating [Date] column...");
			Sql("update ReservationTimeline set [Date] = cast(DateRange_DateTimeFrom as date)");
			Log.Info("Updating [Date] column for day reservations...");
			Sql(@"
update 
    ReservationTimeline 
set 
    [Date] = cast(DateRange_DateTimeTo as date)
from 
    Reservation res
where 
    ReservationId = res.Id and res.StayChargeUnit = 'D'");

			Log.Info("Updating [StayNight] column...");
			Sql(@"
update 
    ReservationTimeline 
set
	StayNight = case when (
		res.[Status] not in ('CANCEL', 'NOSHOW', 'WAIT')
		and (
			(res.StayChargeUnit <> 'H' and StayType = 0) or 
			(cast(DateRange_DateTimeFrom as date) <> cast(DateRange_DateTimeTo as date) and (res.[Status] <> 'OUT' or IsProcessed = 1))
			))
	then 1 
	else 0 
	end
from 
	Reservation res
where
	ReservationId = res.Id");

			Log.Info("Updating [OrderInAll] column for first timelines...");
			Sql(@"
update 
    ReservationTimeline 
set
	OrderInAll = 1,
	OrderInRegular = case when StayType = 0 then 1 else 0 end
from 
	Reservation res
where
	ReservationId = res.Id
	and DateRange_DateTimeFrom = res.ArrivalDate");

			Log.Info("Updating [OrderInAll] column for last timelines...");
			Sql(@"
update 
    ReservationTimeline 
set
	OrderInAll = (OrderInAll | 2),
	OrderInRegular = case when StayType = 0 then (OrderInRegular | 2) else 0 end
from 
	Reservation res
where
	ReservationId = res.Id
	and DateRange_DateTimeTo = res.DepartureDate");

			Log.Info("Updating [OrderInRegular] column for first timelines...");
			Sql(@"
update 
    ReservationTimeline
set
	OrderInRegular = 1
from 
	ReservationTimeline rt
where
	rt.StayType = 0
	and exists(select 1 from ReservationTimeline rt2 where rt2.ReservationId = rt.ReservationId and rt2.Id <> rt.Id and rt2.StayType=1 and rt.DateRange_DateTimeFrom = rt2.DateRange_DateTimeTo)	
");

			Log.Info("Updating [OrderInRegular] column for last timelines...");
			Sql(@"
update 
    ReservationTimeline
set
	OrderInRegular = (OrderInRegular | 2)
from 
	ReservationTimeline rt
where
	rt.StayType = 0
	and exists(select 1 from ReservationTimeline rt2 where rt2.ReservationId = rt.ReservationId and rt2.Id <> rt.Id and rt2.StayType=2 and rt.DateRange_DateTimeTo = rt2.DateRange_DateTimeFrom)	
");
		}
        
        public override void Down()
        {
			DropColumn("dbo.ReservationTimeline", "Date");
			DropColumn("dbo.ReservationTimeline", "OrderInAll");
			DropColumn("dbo.ReservationTimeline", "OrderInRegular");
			DropColumn("dbo.ReservationTimeline", "StayNight");
		}
    }
}
