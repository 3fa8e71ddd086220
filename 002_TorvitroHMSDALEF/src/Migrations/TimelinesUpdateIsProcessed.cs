/*
 * Marks every ReservationTimeline row of an OUT-status reservation as processed; Down is empty, so
 * rolling back leaves the flags set.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimelinesUpdateIsProcessed : DbMigration
    {
        public override void Up()
        {
            Sql(@"
update rt
set rt.IsProcessed = 1
from ReservationTimeline rt
inner join Reservation r on
	r.Id = rt.ReservationId
	and r.[Status] = 'OUT'
");

        }
        
        public override void Down()
        {
        }
    }
}
