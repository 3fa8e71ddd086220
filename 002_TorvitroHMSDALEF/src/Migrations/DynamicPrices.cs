/*
 * Adds load segments to the schema: each segment has its own base prices, can be linked to rate
 * variants, and can carry dated multipliers in a property calendar. Up creates three new tables
 * and a nullable link column on the season code table. Down undoes those changes, removing
 * constraints and indexes before the columns and tables they depend on.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DynamicPrices : DbMigration
    {
        /// <summary>
        /// Creates the three tables first, then adds the season-code link. In each table the audit
        /// user ids are nullable, while the created and modified times are required.
        /// </summary>
        public override void Up()
        {
            // Join table between rate variants and load segments. IX_VarSegment is unique over the
            // pair, so a variant can be tied to a given segment at most once, and inserting the
            // same pair again fails. RowVersion is a SQL Server rowversion column, which the
            // server fills on every insert and update.
            CreateTable(
                "dict.RateVariantLoadSegment",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RateVariantId = c.Long(nullable: false),
                        LoadSegmentId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.LoadSegment", t => t.LoadSegmentId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.RateVariant", t => t.RateVariantId)
                .Index(t => new { t.RateVariantId, t.LoadSegmentId }, unique: true, name: "IX_VarSegment")
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Load segments, each owned by a property. Both prices keep two decimal places within
            // 18 digits, so the largest value they can hold is 9999999999999999.99. SapCode has no
            // maximum length, so on SQL Server it becomes nvarchar(max).
            CreateTable(
                "dict.LoadSegment",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        BasePrice = c.Decimal(nullable: false, precision: 18, scale: 2),
                        BasePriceTaxIncluded = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Color = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        OldSapCode = c.String(maxLength: 8),
                        Name = c.String(nullable: false, maxLength: 255),
                        Date = c.DateTime(),
                        Editable = c.Boolean(nullable: false),
                        EditDisplayPriority = c.Single(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        LoadSegmentSapCode = c.String(maxLength: 10),
                        SapCode = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            // Dated calendar rows that tie a load segment to a target date with a multiplier.
            // RoomTypeCategoryId may be null. IX_DateStatusCat is not unique and sorts by Date,
            // then category, then Status. The multiplier keeps two decimal places, so a value such
            // as 1.125 cannot be stored exactly.
            CreateTable(
                "dbo.PropertyCalendarLoadSegment",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(nullable: false),
                        TargetDate = c.DateTime(nullable: false),
                        LoadSegmentId = c.Long(nullable: false),
                        RoomTypeCategoryId = c.Long(),
                        Multiplier = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Status = c.String(maxLength: 3),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.LoadSegment", t => t.LoadSegmentId)
                .ForeignKey("dict.RoomTypeCategory", t => t.RoomTypeCategoryId)
                .Index(t => new { t.Date, t.RoomTypeCategoryId, t.Status }, name: "IX_DateStatusCat")
                .Index(t => t.LoadSegmentId);
            
            // The new column is nullable, so existing season code rows stay valid without a value.
            // It is indexed and then constrained to dict.LoadSegment, which was created above.
            AddColumn("dict.RateVariantSeasonCode", "LoadSegment_Id", c => c.Long());
            CreateIndex("dict.RateVariantSeasonCode", "LoadSegment_Id");
            AddForeignKey("dict.RateVariantSeasonCode", "LoadSegment_Id", "dict.LoadSegment", "Id");
        }
        
        /// <summary>
        /// Reverses Up. Foreign keys are dropped first, because SQL Server will not drop a table
        /// that a constraint still references. Indexes come next, because a column covered by an
        /// index cannot be dropped.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId", "dict.RoomTypeCategory");
            DropForeignKey("dbo.PropertyCalendarLoadSegment", "LoadSegmentId", "dict.LoadSegment");
            DropForeignKey("dict.RateVariantLoadSegment", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantLoadSegment", "ModifiedUserId", "security.User");
            DropForeignKey("dict.RateVariantLoadSegment", "LoadSegmentId", "dict.LoadSegment");
            DropForeignKey("dict.RateVariantSeasonCode", "LoadSegment_Id", "dict.LoadSegment");
            DropForeignKey("dict.LoadSegment", "PropertyId", "dict.Property");
            DropForeignKey("dict.LoadSegment", "ModifiedUserId", "security.User");
            DropForeignKey("dict.LoadSegment", "CreatedUserId", "security.User");
            DropForeignKey("dict.RateVariantLoadSegment", "CreatedUserId", "security.User");
            DropIndex("dbo.PropertyCalendarLoadSegment", new[] { "LoadSegmentId" });
            DropIndex("dbo.PropertyCalendarLoadSegment", "IX_DateStatusCat");
            DropIndex("dict.LoadSegment", new[] { "ModifiedUserId" });
            DropIndex("dict.LoadSegment", new[] { "CreatedUserId" });
            DropIndex("dict.LoadSegment", new[] { "PropertyId" });
            DropIndex("dict.RateVariantLoadSegment", new[] { "ModifiedUserId" });
            DropIndex("dict.RateVariantLoadSegment", new[] { "CreatedUserId" });
            DropIndex("dict.RateVariantLoadSegment", "IX_VarSegment");
            DropIndex("dict.RateVariantSeasonCode", new[] { "LoadSegment_Id" });
            // The season-code column can be removed only after its index and foreign key are gone.
            DropColumn("dict.RateVariantSeasonCode", "LoadSegment_Id");
            // Tables are dropped last. Every constraint between them has already been removed, so
            // the order of these three drops no longer matters.
            DropTable("dbo.PropertyCalendarLoadSegment");
            DropTable("dict.LoadSegment");
            DropTable("dict.RateVariantLoadSegment");
        }
    }
}
