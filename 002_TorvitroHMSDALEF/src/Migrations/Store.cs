/*
 * Adds a stock-keeping schema with Entity Framework 6 migrations: Up creates four tables in the
 * store schema and one in dbo, then links the existing dbo.CleaningAssignment table to store
 * documents; Down removes the same objects. Every new table uses a bigint identity key, a
 * rowversion column, create and modify times, and nullable creator and modifier ids that reference
 * security.User. The tables are tied together by foreign keys: StoreRegistry lines point to a
 * StoreDocument and a ConsumableMaterial, and a StoreDocument points to a Store. Down drops all
 * foreign keys first, then the indexes, the added column and finally the tables.
 */
using System;
using System.Data.Entity.Migrations;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class Store : DbMigration
    {
        /// <summary>
        /// Each foreign key column gets its own index through the Index calls that follow it, so
        /// lookups and joins on these ids do not scan the table.
        /// </summary>
        public override void Up()
        {
            // Gives the quantity of a consumable material for each cleaning type, optionally
            // limited to one room type; RoomTypeId is nullable, so a row with no room type is
            // allowed, and SQL Server does not check a null value against dict.RoomType.
            CreateTable(
                "dbo.CleaningTypeConsumableMaterial",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        CleaningTypeId = c.Long(nullable: false),
                        RoomTypeId = c.Long(),
                        ConsumableMaterialId = c.Long(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        Quantity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.CleaningType", t => t.CleaningTypeId)
                .ForeignKey("store.ConsumableMaterial", t => t.ConsumableMaterialId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.RoomType", t => t.RoomTypeId)
                .Index(t => t.CleaningTypeId)
                .Index(t => t.RoomTypeId)
                .Index(t => t.ConsumableMaterialId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Decimal quantities elsewhere use precision 18 and scale 2, so a value such as 1.255
            // is stored with two decimals and the largest whole part has 16 digits; Weight here is
            // a single-precision float instead. SQL Server sets a new RowVersion value on each
            // insert and update, so callers never write it.
            CreateTable(
                "store.ConsumableMaterial",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 255),
                        BarCode = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Name = c.String(maxLength: 8),
                        ExpiryDate = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        Weight = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreateUser = c.String(maxLength: 10),
                        Description = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // A document row holds only its Store and audit columns; the materials it lists are
            // kept as rows in store.StoreRegistry.
            CreateTable(
                "store.StoreDocument",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        StoreId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("store.Store", t => t.StoreId)
                .Index(t => t.StoreId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Each registry row is one line of a document: DocumentId ties it to
            // store.StoreDocument and ConsumableMaterialId to the material, with Quantity at scale
            // 2.
            CreateTable(
                "store.StoreRegistry",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        DocumentId = c.Long(nullable: false),
                        ConsumableMaterialId = c.Long(nullable: false),
                        Quantity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("store.ConsumableMaterial", t => t.ConsumableMaterialId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("store.StoreDocument", t => t.DocumentId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.DocumentId)
                .Index(t => t.ConsumableMaterialId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Has the same column set as store.ConsumableMaterial, including PropertyId as a
            // required link to dict.Property.
            CreateTable(
                "store.Store",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 255),
                        BarCode = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Name = c.String(maxLength: 8),
                        ExpiryDate = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        Weight = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreateUser = c.String(maxLength: 10),
                        Description = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifyTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // The column is nullable because dbo.CleaningAssignment already exists and may hold
            // rows; a non-null column without a default value cannot be added to a table that has
            // rows.
            AddColumn("dbo.CleaningAssignment", "StoreDocumentId", c => c.Long());
            CreateIndex("dbo.CleaningAssignment", "StoreDocumentId");
            // The constraint references store.StoreDocument, which is created earlier in this
            // method, so the index and key come after the CreateTable calls.
            AddForeignKey("dbo.CleaningAssignment", "StoreDocumentId", "store.StoreDocument", "Id");
        }
        
        /// <summary>
        /// Undoes Up in reverse dependency order; constraints must go first because SQL Server
        /// refuses to drop a table that another table's foreign key still references, such as
        /// store.Store while store.StoreDocument points to it.
        /// </summary>
        public override void Down()
        {
            // This key is removed first so that store.StoreDocument no longer has an incoming
            // reference from dbo.CleaningAssignment, which survives this migration.
            DropForeignKey("dbo.CleaningAssignment", "StoreDocumentId", "store.StoreDocument");
            DropForeignKey("store.StoreDocument", "StoreId", "store.Store");
            DropForeignKey("store.Store", "PropertyId", "dict.Property");
            DropForeignKey("store.Store", "ModifiedUserId", "security.User");
            DropForeignKey("store.Store", "CreatedUserId", "security.User");
            DropForeignKey("store.StoreDocument", "ModifiedUserId", "security.User");
            DropForeignKey("store.StoreRegistry", "ModifiedUserId", "security.User");
            DropForeignKey("store.StoreRegistry", "DocumentId", "store.StoreDocument");
            DropForeignKey("store.StoreRegistry", "CreatedUserId", "security.User");
            DropForeignKey("store.StoreRegistry", "ConsumableMaterialId", "store.ConsumableMaterial");
            DropForeignKey("store.StoreDocument", "CreatedUserId", "security.User");
            // The RoomType, User and CleaningType constraints of
            // dbo.CleaningTypeConsumableMaterial point to tables outside this migration; dropping
            // them leaves those tables intact.
            DropForeignKey("dbo.CleaningTypeConsumableMaterial", "RoomTypeId", "dict.RoomType");
            DropForeignKey("dbo.CleaningTypeConsumableMaterial", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.CleaningTypeConsumableMaterial", "CreatedUserId", "security.User");
            DropForeignKey("dbo.CleaningTypeConsumableMaterial", "ConsumableMaterialId", "store.ConsumableMaterial");
            DropForeignKey("store.ConsumableMaterial", "PropertyId", "dict.Property");
            DropForeignKey("store.ConsumableMaterial", "ModifiedUserId", "security.User");
            DropForeignKey("store.ConsumableMaterial", "CreatedUserId", "security.User");
            DropForeignKey("dbo.CleaningTypeConsumableMaterial", "CleaningTypeId", "dict.CleaningType");
            // Each index dropped here matches one created by an Index call or a CreateIndex call
            // in Up, named by the same column list.
            DropIndex("store.Store", new[] { "ModifiedUserId" });
            DropIndex("store.Store", new[] { "CreatedUserId" });
            DropIndex("store.Store", new[] { "PropertyId" });
            DropIndex("store.StoreRegistry", new[] { "ModifiedUserId" });
            DropIndex("store.StoreRegistry", new[] { "CreatedUserId" });
            DropIndex("store.StoreRegistry", new[] { "ConsumableMaterialId" });
            DropIndex("store.StoreRegistry", new[] { "DocumentId" });
            DropIndex("store.StoreDocument", new[] { "ModifiedUserId" });
            DropIndex("store.StoreDocument", new[] { "CreatedUserId" });
            DropIndex("store.StoreDocument", new[] { "StoreId" });
            DropIndex("store.ConsumableMaterial", new[] { "ModifiedUserId" });
            DropIndex("store.ConsumableMaterial", new[] { "CreatedUserId" });
            DropIndex("store.ConsumableMaterial", new[] { "PropertyId" });
            DropIndex("dbo.CleaningTypeConsumableMaterial", new[] { "ModifiedUserId" });
            DropIndex("dbo.CleaningTypeConsumableMaterial", new[] { "CreatedUserId" });
            DropIndex("dbo.CleaningTypeConsumableMaterial", new[] { "ConsumableMaterialId" });
            DropIndex("dbo.CleaningTypeConsumableMaterial", new[] { "RoomTypeId" });
            DropIndex("dbo.CleaningTypeConsumableMaterial", new[] { "CleaningTypeId" });
            // The index on StoreDocumentId has to be gone before the column itself is dropped,
            // since SQL Server will not drop a column that an index or constraint still depends
            // on.
            DropIndex("dbo.CleaningAssignment", new[] { "StoreDocumentId" });
            // Dropping the column discards any document links already stored in
            // dbo.CleaningAssignment; the table's other data stays.
            DropColumn("dbo.CleaningAssignment", "StoreDocumentId");
            // All foreign keys between these tables were dropped above, so the order of these
            // DropTable calls is not held back by references among them.
            DropTable("store.Store");
            DropTable("store.StoreRegistry");
            DropTable("store.StoreDocument");
            DropTable("store.ConsumableMaterial");
            DropTable("dbo.CleaningTypeConsumableMaterial");
        }
    }
}
