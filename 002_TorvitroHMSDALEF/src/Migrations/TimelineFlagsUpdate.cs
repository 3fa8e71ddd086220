/*
 * Recomputes ReservationTimeline.StayNight for each row from its joined Reservation. The migration
 * changes only data, not the schema.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimelineFlagsUpdate : DbMigration
    {
        public override void Up()
        {
            // Example: status IN, unit 'H', range 22:00 to 02:00 the next day; the dates differ
            // and the status is not OUT, so StayNight is 1.
            Sql(@"
update 
    ReservationTimeline 
set
	StayNight = case when (
		res.[Status] not in ('CANCEL', 'NOSHOW', 'WAIT')
		and (
			(res.StayChargeUnit <> 'H' and StayType = 0) or 
			(cast(DateRange_DateTimeFrom as date) <> cast(DateRange_DateTimeTo as date)
			and (res.[Status] <> 'OUT' or IsProcessed = 1))
			))
	then 1 
	else 0 
	end
from 
	Reservation res
where
	ReservationId = res.Id");
        }
        
        /// <summary>
        /// Empty, so a rollback keeps the recomputed flags.
        /// </summary>
        public override void Down()
        {
        }
    }
}
