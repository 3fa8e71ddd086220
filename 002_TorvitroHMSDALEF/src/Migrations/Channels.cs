/*
 * Up creates seven tables in the ch schema, adds two nullable age columns to dict.GuestClass and
 * drops two columns from dict.Room; Down undoes each of these steps. The ch tables hang off
 * ch.Channel and link it to rates, quotas, room types, service items and booking sources, and
 * ch.ChannelQuota and ch.ChannelRate are themselves referenced by ch.ChannelQuotaRate and
 * ch.ChannelBookingSource. Every new table has an identity Id key, a server-maintained rowversion
 * column, non-null audit timestamps and two optional user references to security.User, and each
 * foreign key column gets its own non-unique index.
 */
namespace Torvitro.HMS.DAL.EF.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Channels : DbMigration {
        /// <summary>
        /// Each CreateTable lambda lists the columns, and the chained PrimaryKey, ForeignKey and
        /// Index calls add the constraints. Columns declared with nullable: false must always have
        /// a value; columns declared without it, such as the CreatedUserId and ModifiedUserId audit
        /// references, accept null, so a row can exist without a recorded user.
        /// </summary>
        public override void Up() {
            // ChannelId is required but QuotaId is nullable, so a channel quota row may exist
            // without any dbo.Quota. This table carries both a nullable CreatedDT/ModifiedDT pair
            // and a required AddedDT/LastModifiedDT pair, and it has an IsDeleted flag.
            CreateTable(
                "ch.ChannelQuota",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    ChannelId = c.Long(nullable: false),
                    QuotaId = c.Long(),
                    Name = c.String(),
                    StayDays = c.Int(nullable: false),
                    CreatedDT = c.DateTime(),
                    ModifiedDT = c.DateTime(),
                    IsDeleted = c.Boolean(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("ch.Channel", t => t.ChannelId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Quota", t => t.QuotaId)
                .Index(t => t.ChannelId)
                .Index(t => t.QuotaId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // Here QuotaId points to ch.ChannelQuota, not to dbo.Quota as the column of the same
            // name in ch.ChannelQuota does, and it is required. Unlike the other ch tables, the
            // required creation timestamp in this table is named CreatedDT rather than AddedDT.
            // Code and CompanyComissionId are also required.
            CreateTable(
                "ch.ChannelBookingSource",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    Code = c.String(nullable: false),
                    CompanyComissionId = c.Long(nullable: false),
                    QuotaId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreatedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CompanyComission", t => t.CompanyComissionId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("ch.ChannelQuota", t => t.QuotaId)
                .Index(t => t.QuotaId)
                .Index(t => t.CompanyComissionId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // Key is a required string and CompanyProfileId a required reference to
            // dbo.CompanyProfile. No unique index is declared on Key, so the schema allows two
            // channels to share the same value.
            CreateTable(
                "ch.Channel",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    Name = c.String(),
                    EnableYieldYug = c.Boolean(nullable: false),
                    Key = c.String(nullable: false),
                    CompanyProfileId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CompanyProfile", t => t.CompanyProfileId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.CompanyProfileId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // RateId to dict.Rate and ChannelId are required, while PackageId to dict.Package is
            // optional. Code is required, but the schema does not enforce uniqueness per channel.
            CreateTable(
                "ch.ChannelRate",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    ChannelId = c.Long(nullable: false),
                    Name = c.String(),
                    RateId = c.Long(nullable: false),
                    PackageId = c.Long(),
                    Code = c.String(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Package", t => t.PackageId)
                .ForeignKey("dict.Rate", t => t.RateId)
                .ForeignKey("ch.Channel", t => t.ChannelId)
                .Index(t => t.ChannelId)
                .Index(t => t.RateId)
                .Index(t => t.PackageId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // This table joins ch.ChannelRate (through RateId) to ch.ChannelQuota (through
            // QuotaId), not to dict.Rate or dbo.Quota. Only separate non-unique indexes are
            // created on the two columns, so the same rate and quota pair may appear more than
            // once.
            CreateTable(
                "ch.ChannelQuotaRate",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    RateId = c.Long(nullable: false),
                    QuotaId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("ch.ChannelRate", t => t.RateId)
                .ForeignKey("ch.ChannelQuota", t => t.QuotaId)
                .Index(t => t.QuotaId)
                .Index(t => t.RateId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // Unlike ch.ChannelRate and ch.ChannelServiceItem, Code is optional here, and so is
            // the dict.RoomType link. A channel room type can therefore exist before it is mapped
            // to a room type, and IsDeleted marks rows as deleted without removing them.
            CreateTable(
                "ch.ChannelRoomType",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    ChannelId = c.Long(nullable: false),
                    Code = c.String(),
                    Name = c.String(),
                    Description = c.String(),
                    RoomTypeId = c.Long(),
                    Comment = c.String(),
                    IsDeleted = c.Boolean(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.RoomType", t => t.RoomTypeId)
                .ForeignKey("ch.Channel", t => t.ChannelId)
                .Index(t => t.ChannelId)
                .Index(t => t.RoomTypeId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // ServiceItemVariantId is the only foreign key in this migration declared with
            // cascadeDelete: true, so deleting a dict.ServiceItemVariant also deletes its channel
            // service items. The other foreign keys are declared without a cascade flag, so the
            // database will not delete their dependent rows automatically.
            CreateTable(
                "ch.ChannelServiceItem",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    ChannelId = c.Long(nullable: false),
                    ServiceItemVariantId = c.Long(nullable: false),
                    Code = c.String(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    AddedDT = c.DateTime(nullable: false),
                    LastModifiedDT = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.ServiceItemVariant", t => t.ServiceItemVariantId, cascadeDelete: true)
                .ForeignKey("ch.Channel", t => t.ChannelId)
                .Index(t => t.ChannelId)
                .Index(t => t.ServiceItemVariantId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // Both age bounds are nullable ints, so existing guest class rows get null here and no
            // default value is needed.
            AddColumn("dict.GuestClass", "AgeFrom", c => c.Int());
            AddColumn("dict.GuestClass", "AgeTo", c => c.Int());
            // Dropping these columns discards the values they held, and Down cannot bring them
            // back.
            DropColumn("dict.Room", "MaxCapacity");
            DropColumn("dict.Room", "Discriminator");
        }
        
        /// <summary>
        /// Down runs the steps of Up in reverse order. It first restores the dict.Room columns,
        /// then drops every foreign key, then every index, then the GuestClass columns, and finally
        /// the tables.
        /// </summary>
        public override void Down() {
            // These columns come back with their declared types but no data. Existing rooms get
            // null in MaxCapacity, and Discriminator is recreated as a required string of at most
            // 128 characters.
            AddColumn("dict.Room", "Discriminator", c => c.String(nullable: false, maxLength: 128));
            AddColumn("dict.Room", "MaxCapacity", c => c.Int());
            // Every foreign key touching a ch table is dropped here, including those that other ch
            // tables hold on ch.ChannelQuota, ch.ChannelRate and ch.Channel. This has to happen
            // before any DropTable, because a table that is still referenced by a constraint
            // cannot be dropped.
            DropForeignKey("ch.ChannelQuotaRate", "QuotaId", "ch.ChannelQuota");
            DropForeignKey("ch.ChannelQuota", "QuotaId", "dbo.Quota");
            DropForeignKey("ch.ChannelQuota", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelQuota", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelServiceItem", "ChannelId", "ch.Channel");
            DropForeignKey("ch.ChannelServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("ch.ChannelServiceItem", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelServiceItem", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelRoomType", "ChannelId", "ch.Channel");
            DropForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType");
            DropForeignKey("ch.ChannelRoomType", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelRoomType", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelRate", "ChannelId", "ch.Channel");
            DropForeignKey("ch.ChannelQuotaRate", "RateId", "ch.ChannelRate");
            DropForeignKey("ch.ChannelQuotaRate", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelQuotaRate", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelRate", "RateId", "dict.Rate");
            DropForeignKey("ch.ChannelRate", "PackageId", "dict.Package");
            DropForeignKey("ch.ChannelRate", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelRate", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelQuota", "ChannelId", "ch.Channel");
            DropForeignKey("ch.Channel", "ModifiedUserId", "security.User");
            DropForeignKey("ch.Channel", "CreatedUserId", "security.User");
            DropForeignKey("ch.Channel", "CompanyProfileId", "dbo.CompanyProfile");
            DropForeignKey("ch.ChannelBookingSource", "QuotaId", "ch.ChannelQuota");
            DropForeignKey("ch.ChannelBookingSource", "ModifiedUserId", "security.User");
            DropForeignKey("ch.ChannelBookingSource", "CreatedUserId", "security.User");
            DropForeignKey("ch.ChannelBookingSource", "CompanyComissionId", "dbo.CompanyComission");
            // The indexes on the foreign key columns are removed after their constraints are gone,
            // table by table and in the reverse of the order Up created them.
            DropIndex("ch.ChannelServiceItem", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelServiceItem", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelServiceItem", new[] { "ServiceItemVariantId" });
            DropIndex("ch.ChannelServiceItem", new[] { "ChannelId" });
            DropIndex("ch.ChannelRoomType", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelRoomType", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelRoomType", new[] { "RoomTypeId" });
            DropIndex("ch.ChannelRoomType", new[] { "ChannelId" });
            DropIndex("ch.ChannelQuotaRate", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelQuotaRate", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelQuotaRate", new[] { "RateId" });
            DropIndex("ch.ChannelQuotaRate", new[] { "QuotaId" });
            DropIndex("ch.ChannelRate", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelRate", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelRate", new[] { "PackageId" });
            DropIndex("ch.ChannelRate", new[] { "RateId" });
            DropIndex("ch.ChannelRate", new[] { "ChannelId" });
            DropIndex("ch.Channel", new[] { "CreatedUserId" });
            DropIndex("ch.Channel", new[] { "ModifiedUserId" });
            DropIndex("ch.Channel", new[] { "CompanyProfileId" });
            DropIndex("ch.ChannelBookingSource", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelBookingSource", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelBookingSource", new[] { "CompanyComissionId" });
            DropIndex("ch.ChannelBookingSource", new[] { "QuotaId" });
            DropIndex("ch.ChannelQuota", new[] { "CreatedUserId" });
            DropIndex("ch.ChannelQuota", new[] { "ModifiedUserId" });
            DropIndex("ch.ChannelQuota", new[] { "QuotaId" });
            DropIndex("ch.ChannelQuota", new[] { "ChannelId" });
            // Removing AgeFrom and AgeTo loses any ages stored since Up ran.
            DropColumn("dict.GuestClass", "AgeTo");
            DropColumn("dict.GuestClass", "AgeFrom");
            // All constraints between these tables have already been dropped, so the tables can be
            // removed in this order even though, for example, ch.Channel goes before
            // ch.ChannelQuota, which referenced it.
            DropTable("ch.ChannelServiceItem");
            DropTable("ch.ChannelRoomType");
            DropTable("ch.ChannelQuotaRate");
            DropTable("ch.ChannelRate");
            DropTable("ch.Channel");
            DropTable("ch.ChannelBookingSource");
            DropTable("ch.ChannelQuota");
        }
    }
}
