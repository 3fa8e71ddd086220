/*
 * Replaces the RoomBlock table with a self-referencing parent link on Quota and a nullable
 * QuotaItem link on OccupationMatrix. Up removes the keys and indexes listed for RoomBlock and
 * QuotaItem.RoomBlockId, then the column and table; Down rebuilds that schema and reverses each
 * step. Neither direction copies data, so RoomBlock rows and RoomBlockId values are lost.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Quotas : DbMigration
    {
        public override void Up()
        {
            // Foreign keys must go before the indexes, column and table they depend on can be
            // dropped.
            DropForeignKey("dbo.RoomBlock", "CreatedUserId", "security.User");
            DropForeignKey("dbo.RoomBlock", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.RoomBlock", "PropertyId", "dict.Property");
            DropForeignKey("dbo.RoomBlock", "QuotaId", "dbo.Quota");
            DropForeignKey("dbo.QuotaItem", "RoomBlockId", "dbo.RoomBlock");
            DropForeignKey("dbo.RoomBlock", "RoomTypeId", "dict.RoomType");
            DropIndex("dbo.QuotaItem", new[] { "RoomBlockId" });
            DropIndex("dbo.RoomBlock", new[] { "QuotaId" });
            DropIndex("dbo.RoomBlock", new[] { "RoomTypeId" });
            DropIndex("dbo.RoomBlock", new[] { "PropertyId" });
            DropIndex("dbo.RoomBlock", new[] { "ModifiedUserId" });
            DropIndex("dbo.RoomBlock", new[] { "CreatedUserId" });
            // Both new columns are nullable, so existing Quota and OccupationMatrix rows stay
            // valid with null values.
            AddColumn("dbo.Quota", "ParentId", c => c.Long());
            AddColumn("dbo.OccupationMatrix", "QuotaItemId", c => c.Long());
            CreateIndex("dbo.Quota", "ParentId");
            CreateIndex("dbo.OccupationMatrix", "QuotaItemId");
            // Added without cascade; QuotaItemCascade rebuilds this key with cascade delete.
            AddForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem", "Id");
            // No cascade is set, so a quota that is still referenced by another quota's ParentId
            // cannot be deleted.
            AddForeignKey("dbo.Quota", "ParentId", "dbo.Quota", "Id");
            // Dropped after its key and index and before RoomBlock, so nothing refers to the table
            // when it goes.
            DropColumn("dbo.QuotaItem", "RoomBlockId");
            DropTable("dbo.RoomBlock");
        }
        
        public override void Down()
        {
            // RoomBlock comes back with its columns, including a rowversion column, but without
            // its rows.
            CreateTable(
                "dbo.RoomBlock",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        QuotaId = c.Long(nullable: false),
                        Description = c.String(),
                        RoomTypeId = c.Long(nullable: false),
                        TotalRooms = c.Int(nullable: false),
                        Comment = c.String(),
                        RowDateCreated = c.DateTime(nullable: false),
                        RowDateModified = c.DateTime(nullable: false),
                        PropertyId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CheckInDateTime = c.DateTime(nullable: false),
                        CheckOutDateTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                        CreatedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Re-added as nullable, so existing QuotaItem rows get null rather than pointing at
            // the empty RoomBlock.
            AddColumn("dbo.QuotaItem", "RoomBlockId", c => c.Long());
            DropForeignKey("dbo.Quota", "ParentId", "dbo.Quota");
            DropForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem");
            DropIndex("dbo.OccupationMatrix", new[] { "QuotaItemId" });
            DropIndex("dbo.Quota", new[] { "ParentId" });
            DropColumn("dbo.OccupationMatrix", "QuotaItemId");
            DropColumn("dbo.Quota", "ParentId");
            CreateIndex("dbo.RoomBlock", "CreatedUserId");
            CreateIndex("dbo.RoomBlock", "ModifiedUserId");
            CreateIndex("dbo.RoomBlock", "PropertyId");
            CreateIndex("dbo.RoomBlock", "RoomTypeId");
            CreateIndex("dbo.RoomBlock", "QuotaId");
            CreateIndex("dbo.QuotaItem", "RoomBlockId");
            // Keys are restored last, once every referenced table and indexed column exists;
            // QuotaId and PropertyId regain cascade delete.
            AddForeignKey("dbo.RoomBlock", "RoomTypeId", "dict.RoomType", "Id");
            AddForeignKey("dbo.QuotaItem", "RoomBlockId", "dbo.RoomBlock", "Id");
            AddForeignKey("dbo.RoomBlock", "QuotaId", "dbo.Quota", "Id", cascadeDelete: true);
            AddForeignKey("dbo.RoomBlock", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.RoomBlock", "ModifiedUserId", "security.User", "Id");
            AddForeignKey("dbo.RoomBlock", "CreatedUserId", "security.User", "Id");
        }
    }
}
