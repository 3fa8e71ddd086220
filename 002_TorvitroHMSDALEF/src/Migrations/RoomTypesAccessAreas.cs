/*
 * Migration that creates dict.RoomTypeAccessArea, a link table pairing room types with access
 * areas and carrying audit columns. It also adds a SharedLockCode text column to dict.RoomType.
 * Down undoes both changes.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RoomTypesAccessAreas : DbMigration
    {
        public override void Up()
        {
            // Each row links one room type to one access area. No unique constraint covers that
            // pair, so the schema allows duplicate links. RowVersion is a server-maintained
            // rowversion column. The creating and modifying users are optional references to
            // security.User.
            CreateTable(
                "dict.RoomTypeAccessArea",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RoomTypeId = c.Long(nullable: false),
                        AccessAreaId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.AccessArea", t => t.AccessAreaId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.RoomType", t => t.RoomTypeId)
                .Index(t => t.RoomTypeId)
                .Index(t => t.AccessAreaId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            AddColumn("dict.RoomType", "SharedLockCode", c => c.String());
        }
        
        public override void Down()
        {
            // Foreign keys and indexes are removed before the table is dropped, which reverses the
            // order in which Up created them.
            DropForeignKey("dict.RoomTypeAccessArea", "RoomTypeId", "dict.RoomType");
            DropForeignKey("dict.RoomTypeAccessArea", "ModifiedUserId", "security.User");
            DropForeignKey("dict.RoomTypeAccessArea", "CreatedUserId", "security.User");
            DropForeignKey("dict.RoomTypeAccessArea", "AccessAreaId", "dict.AccessArea");
            DropIndex("dict.RoomTypeAccessArea", new[] { "ModifiedUserId" });
            DropIndex("dict.RoomTypeAccessArea", new[] { "CreatedUserId" });
            DropIndex("dict.RoomTypeAccessArea", new[] { "AccessAreaId" });
            DropIndex("dict.RoomTypeAccessArea", new[] { "RoomTypeId" });
            DropColumn("dict.RoomType", "SharedLockCode");
            DropTable("dict.RoomTypeAccessArea");
        }
    }
}
