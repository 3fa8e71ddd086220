/*
 * Adds a nullable SettledInRoomId column, index and foreign key to dict.Room on dbo.Reservation,
 * then fills it for reservations with status IN.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReservationAddSettledRoomId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "SettledInRoomId", c => c.Long());
            CreateIndex("dbo.Reservation", "SettledInRoomId");
            AddForeignKey("dbo.Reservation", "SettledInRoomId", "dict.Room", "Id");
            // Links each reservation to a room through its timelines, their shared timelines and
            // the room's SharedBookingId; no match leaves null, and several matches yield one
            // unspecified room since top 1 has no order by.
            Sql(@"
update Reservation set
SettledInRoomId = (
	select top 1 r.Id
	from ReservationTimeline rt, SharedTimeline st, dict.Room r
	where 
		rt.SharedTimelineId = st.Id
		and st.SharedBookingId = r.SharedBookingId
		and rt.ReservationId = Reservation.Id)
where [Status] = 'IN'
");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Reservation", "SettledInRoomId", "dict.Room");
            DropIndex("dbo.Reservation", new[] { "SettledInRoomId" });
            DropColumn("dbo.Reservation", "SettledInRoomId");
        }
    }
}
