/*
 * Sets IsProcessed on every reservation timeline row to 1 when its start date is before its
 * property's CurrentDate, otherwise 0; Down changes nothing.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimelineIsProcessed_Init : DbMigration
    {
        public override void Up()
        {
            // The time of day is dropped before comparing, so a row starting on the current date
            // itself gets 0.
            Sql(
@"
update ReservationTimeline set IsProcessed = (
    select case when (cast(rt.DateRange_DateTimeFrom as date) < p.CurrentDate) then 1 else 0 end
    from ReservationTimeline rt, Reservation r, dict.Property p
    where rt.Id = ReservationTimeline.Id and rt.ReservationId = r.Id and r.PropertyId = p.Id
)");
        }
        
        public override void Down()
        {
        }
    }
}
