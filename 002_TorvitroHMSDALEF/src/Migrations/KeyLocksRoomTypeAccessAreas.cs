/*
 * Lets a reservation key card point at a room type instead of requiring a room, adding two columns
 * and making RoomId nullable; Down undoes the steps in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class KeyLocksRoomTypeAccessAreas : DbMigration
    {
        public override void Up()
        {
            // The RoomId index is dropped before AlterColumn and rebuilt after, since SQL Server
            // will not alter a column an index uses.
            DropIndex("dbo.ReservationKeyCard", new[] { "RoomId" });
            AddColumn("dbo.ReservationKeyCard", "RoomTypeId", c => c.Long());
            AddColumn("dbo.ReservationKeyCard", "AccessAreas", c => c.String());
            AlterColumn("dbo.ReservationKeyCard", "RoomId", c => c.Long());
            CreateIndex("dbo.ReservationKeyCard", "RoomId");
            CreateIndex("dbo.ReservationKeyCard", "RoomTypeId");
            AddForeignKey("dbo.ReservationKeyCard", "RoomTypeId", "dict.RoomType", "Id");
        }
        
        public override void Down()
        {
            // The foreign key goes first because its column and index cannot be dropped while it
            // exists; making RoomId non-nullable fails if any row holds null.
            DropForeignKey("dbo.ReservationKeyCard", "RoomTypeId", "dict.RoomType");
            DropIndex("dbo.ReservationKeyCard", new[] { "RoomTypeId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "RoomId" });
            AlterColumn("dbo.ReservationKeyCard", "RoomId", c => c.Long(nullable: false));
            DropColumn("dbo.ReservationKeyCard", "AccessAreas");
            DropColumn("dbo.ReservationKeyCard", "RoomTypeId");
            CreateIndex("dbo.ReservationKeyCard", "RoomId");
        }
    }
}
