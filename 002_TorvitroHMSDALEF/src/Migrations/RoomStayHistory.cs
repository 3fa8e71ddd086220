/*
 * Adds the dbo.RoomStayHistory table, which ties a dict.Room and a dbo.SharedBooking to a start
 * date and an optional end date, with nullable audit links to security.User. Up creates the table
 * with its key, foreign keys and indexes, and Down removes them again in the opposite order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RoomStayHistory : DbMigration
    {
        public override void Up()
        {
            // Only Id, RoomId, SharedBookingId, DateStart and CreatedDate are required, and every
            // other column may be null. RoomId and NewRoomId both reference dict.Room, and four
            // columns reference security.User, so those tables must already exist. Each foreign
            // key column gets its own index, as do both dates.
            CreateTable(
                "dbo.RoomStayHistory",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RoomId = c.Long(nullable: false),
                        SharedBookingId = c.Long(nullable: false),
                        DateStart = c.DateTime(nullable: false),
                        DateEnd = c.DateTime(),
                        NewRoomId = c.Long(),
                        SettledInUserId = c.Long(),
                        SettledOutUserId = c.Long(),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDate = c.DateTime(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Room", t => t.NewRoomId)
                .ForeignKey("dict.Room", t => t.RoomId)
                .ForeignKey("security.User", t => t.SettledInUserId)
                .ForeignKey("security.User", t => t.SettledOutUserId)
                .ForeignKey("dbo.SharedBooking", t => t.SharedBookingId)
                .Index(t => t.RoomId)
                .Index(t => t.SharedBookingId)
                .Index(t => t.DateStart)
                .Index(t => t.DateEnd)
                .Index(t => t.NewRoomId)
                .Index(t => t.SettledInUserId)
                .Index(t => t.SettledOutUserId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first, each named by the same table and column pair Up
            // used, so this list must stay in step with the ForeignKey calls above.
            DropForeignKey("dbo.RoomStayHistory", "SharedBookingId", "dbo.SharedBooking");
            DropForeignKey("dbo.RoomStayHistory", "SettledOutUserId", "security.User");
            DropForeignKey("dbo.RoomStayHistory", "SettledInUserId", "security.User");
            DropForeignKey("dbo.RoomStayHistory", "RoomId", "dict.Room");
            DropForeignKey("dbo.RoomStayHistory", "NewRoomId", "dict.Room");
            DropForeignKey("dbo.RoomStayHistory", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.RoomStayHistory", "CreatedUserId", "security.User");
            // Each index is dropped by its single column, matching one Index call in Up.
            DropIndex("dbo.RoomStayHistory", new[] { "ModifiedUserId" });
            DropIndex("dbo.RoomStayHistory", new[] { "CreatedUserId" });
            DropIndex("dbo.RoomStayHistory", new[] { "SettledOutUserId" });
            DropIndex("dbo.RoomStayHistory", new[] { "SettledInUserId" });
            DropIndex("dbo.RoomStayHistory", new[] { "NewRoomId" });
            DropIndex("dbo.RoomStayHistory", new[] { "DateEnd" });
            DropIndex("dbo.RoomStayHistory", new[] { "DateStart" });
            DropIndex("dbo.RoomStayHistory", new[] { "SharedBookingId" });
            DropIndex("dbo.RoomStayHistory", new[] { "RoomId" });
            // The table goes last, once nothing on it is left to remove.
            DropTable("dbo.RoomStayHistory");
        }
    }
}
