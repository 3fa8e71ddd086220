/*
 * Recreates the RoomStayHistory to SharedBooking foreign key with cascade delete, so deleting a
 * SharedBooking also deletes its history rows; Down drops it again and recreates it without
 * cascade.
 */
using System.Data.Entity.Migrations;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class RoomStayHistory_CascadeDelete : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.RoomStayHistory", "SharedBookingId", "dbo.SharedBooking");
            AddForeignKey("dbo.RoomStayHistory", "SharedBookingId", "dbo.SharedBooking", "Id", true);
        }

        public override void Down()
        {
            DropForeignKey("dbo.RoomStayHistory", "SharedBookingId", "dbo.SharedBooking");
            AddForeignKey("dbo.RoomStayHistory", "SharedBookingId", "dbo.SharedBooking");
        }
    }
}
