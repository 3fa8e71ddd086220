/*
 * An Entity Framework code-first migration that builds and removes the database schema for
 * districts, hotels and hotel categories, per-district hotel configuration with its approval and
 * occupancy logs, and the user, role, login and mapping tables. Up creates every table with its
 * primary key and adds foreign keys and indexes only on the columns it names. Down undoes Up in
 * three passes: first every foreign key, then every index, then every table. Several tables share
 * a shape: a Comment column of up to 2000 characters, a server-maintained rowversion, and
 * created/updated timestamps with nullable creator and updater ids that have no constraint.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration
    {
        /// <summary>
        /// Columns declared without nullable: false are created nullable. An id column is filled by
        /// the database only where identity: true is given.
        /// </summary>
        public override void Up()
        {
            // Districts use District_Id as their identity key. Region_Id, State_Id and Country_Id
            // are plain nullable longs with no foreign key, so any value, or none, is accepted.
            // UserName is required and capped at 8 characters.
            CreateTable(
                "dbo.DistrictLU",
                c => new
                    {
                        District_Id = c.Long(nullable: false, identity: true),
                        Region_Id = c.Long(),
                        State_Id = c.Long(),
                        Country_Id = c.Long(),
                        Name = c.String(nullable: false, maxLength: 64),
                        UserName = c.String(nullable: false, maxLength: 8),
                        DistrictNo = c.Long(nullable: false),
                        ShortCode = c.String(maxLength: 8),
                        ModifiedOn = c.DateTime(),
                        IsArchived = c.Boolean(nullable: false),
                        Latitude = c.Single(nullable: false),
                        IsHotelsEnabled = c.Boolean(nullable: false),
                        PinCode = c.String(maxLength: 10),
                        Comment = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        UpdatedOn = c.DateTime(nullable: false),
                        CreatedBy_Id = c.Long(),
                        UpdatedBy_Id = c.Long(),
                    })
                .PrimaryKey(t => t.District_Id);
            
            // The hotel key has no identity, so every insert must supply its own Id.
            // HotelCategory_Id is stored here without a foreign key.
            CreateTable(
                "dbo.HotelLU",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Description = c.String(),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                        Name = c.String(),
                        Phone = c.String(),
                        Address = c.String(),
                        HotelCategory_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Category keys are not generated by the database either; Description and Name are
            // unbounded and optional.
            CreateTable(
                "dbo.HotelCategoryLU",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Description = c.String(),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // HotelId is a required column with no constraint, while the nullable Hotel_Id is the
            // one tied to HotelLU, so the two can hold different values. With cascadeDelete on all
            // three foreign keys, deleting a hotel, a category or a district also deletes its
            // configuration rows.
            CreateTable(
                "dbo.HotelDistrictConf",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        HotelId = c.Long(nullable: false),
                        Capacity = c.Int(nullable: false),
                        District_Id = c.Long(),
                        NoOfRooms = c.Int(nullable: false),
                        RoomRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        NoOfFreeRooms = c.Int(nullable: false),
                        Hotel_Id = c.Long(),
                        HotelCategory_Id = c.Long(),
                        Comment = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        UpdatedOn = c.DateTime(nullable: false),
                        CreatedBy_Id = c.Long(),
                        UpdatedBy_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HotelLU", t => t.Hotel_Id, cascadeDelete: true)
                .ForeignKey("dbo.HotelCategoryLU", t => t.HotelCategory_Id, cascadeDelete: true)
                .ForeignKey("dbo.DistrictLU", t => t.District_Id, cascadeDelete: true)
                .Index(t => t.Hotel_Id)
                .Index(t => t.HotelCategory_Id)
                .Index(t => t.District_Id);
            
            // This foreign key to HotelLU has no cascade. A hotel that still has log rows
            // therefore cannot be deleted until those rows are removed. As in HotelDistrictConf,
            // HotelId is a separate required column without a constraint.
            CreateTable(
                "dbo.HotelDistrictConfLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Hotel_Id = c.Long(),
                        IsApproved = c.Boolean(nullable: false),
                        ValidFrom = c.DateTime(nullable: false),
                        ValidTo = c.DateTime(nullable: false),
                        HotelId = c.Long(nullable: false),
                        Comment = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        UpdatedOn = c.DateTime(nullable: false),
                        CreatedBy_Id = c.Long(),
                        UpdatedBy_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HotelLU", t => t.Hotel_Id)
                .Index(t => t.Hotel_Id);
            
            // HotelDistrictConfID is required but unconstrained, and only HotelConf_Id references
            // HotelDistrictConf, without cascade. A cascade from a hotel or district that reaches
            // a configuration row still referenced here is therefore rejected.
            CreateTable(
                "dbo.ReportedOccupancyLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        HotelDistrictConfID = c.Long(nullable: false),
                        ReportDate = c.DateTime(nullable: false),
                        ReportedAt = c.DateTime(nullable: false),
                        HotelConf_Id = c.Long(),
                        ReportedOccupancy = c.Long(nullable: false),
                        Comment = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        UpdatedOn = c.DateTime(nullable: false),
                        CreatedBy_Id = c.Long(),
                        UpdatedBy_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HotelDistrictConf", t => t.HotelConf_Id)
                .Index(t => t.HotelConf_Id);
            
            // No foreign keys or indexes are defined for this table, and DistrictId is
            // unconstrained. PasswordHash is required with up to 512 characters, and Username is
            // required with up to 64.
            CreateTable(
                "dbo.ApplicationUser",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        PasswordHash = c.String(nullable: false, maxLength: 512),
                        Username = c.String(nullable: false, maxLength: 64),
                        OldId = c.Long(),
                        IsPasswordChanged = c.Boolean(nullable: false),
                        IsLocked = c.Boolean(nullable: false),
                        LastPasswordChangedAt = c.DateTime(),
                        LastLoggedInAt = c.DateTime(),
                        FailedLoginAttemptCount = c.Int(nullable: false),
                        Name = c.String(),
                        Email = c.String(),
                        Mobile = c.String(),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                        DistrictId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // ApplicationUserId references SYS_User, not ApplicationUser. Both mapping columns are
            // nullable, and there is no unique constraint, so the same user and district pair can
            // be stored more than once.
            CreateTable(
                "dbo.ApplicationUserDistrictMapping",
                c => new
                    {
                        ApplicationUserId = c.Long(),
                        DistrictId = c.Long(),
                        Id = c.Long(nullable: false, identity: true),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SYS_User", t => t.ApplicationUserId)
                .ForeignKey("dbo.DistrictLU", t => t.DistrictId)
                .Index(t => t.ApplicationUserId)
                .Index(t => t.DistrictId);
            
            // A role has only a name plus the shared UserName and ModifiedOn columns. It is linked
            // to users both through SYS_User.SYS_Role_Id and through UserRole.
            CreateTable(
                "dbo.SYS_Role",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Only LoginId and SYS_Role_Id get foreign keys and indexes. SYS_Group_Id_PK and
            // FK_SYS_Role_ID are plain nullable longs. Password is required and capped at 64
            // characters.
            CreateTable(
                "dbo.SYS_User",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Description = c.String(),
                        PasswordSalt = c.String(),
                        IsDeleted = c.Boolean(nullable: false),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                        Name = c.String(),
                        Password = c.String(nullable: false, maxLength: 64),
                        LoginId = c.Long(),
                        IsActive = c.Boolean(nullable: false),
                        SYS_Group_Id_PK = c.Long(),
                        FK_SYS_Role_ID = c.Long(),
                        SYS_Role_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Logins", t => t.LoginId)
                .ForeignKey("dbo.SYS_Role", t => t.SYS_Role_Id)
                .Index(t => t.LoginId)
                .Index(t => t.SYS_Role_Id);
            
            // Logins has no foreign keys of its own and is referenced only from SYS_User.LoginId.
            // Status is a required long whose values are not constrained here.
            CreateTable(
                "dbo.Logins",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Status = c.Long(nullable: false),
                        PasswordHash = c.String(),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        LoginType = c.String(),
                        Username = c.String(),
                        LastLoggedInAt = c.DateTime(),
                        LastPasswordChangedAt = c.DateTime(),
                        IsLocked = c.Boolean(nullable: false),
                        FailedLoginAttemptCount = c.Int(nullable: false),
                        IsPasswordChanged = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // A row in this table links one SYS_User to one SYS_Role. Both ids may be null, and no
            // unique constraint stops the same pair from being stored twice.
            CreateTable(
                "dbo.UserRole",
                c => new
                    {
                        UserId = c.Long(),
                        RoleId = c.Long(),
                        Id = c.Long(nullable: false, identity: true),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SYS_User", t => t.UserId)
                .ForeignKey("dbo.SYS_Role", t => t.RoleId)
                .Index(t => t.UserId)
                .Index(t => t.RoleId);
            
            // Only UserId and DistrictId are constrained and indexed. UserSpecificGroupId is
            // stored without any reference.
            CreateTable(
                "dbo.UserGroupsMapping",
                c => new
                    {
                        UserId = c.Long(),
                        DistrictId = c.Long(),
                        UserSpecificGroupId = c.Long(),
                        Id = c.Long(nullable: false, identity: true),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SYS_User", t => t.UserId)
                .ForeignKey("dbo.DistrictLU", t => t.DistrictId)
                .Index(t => t.UserId)
                .Index(t => t.DistrictId);
            
            // MachineCode is required and limited to 10 characters. Nothing prevents the same user
            // and machine from being stored more than once.
            CreateTable(
                "dbo.UserMachineMapping",
                c => new
                    {
                        UserId = c.Long(),
                        MachineCode = c.String(nullable: false, maxLength: 10),
                        IsBlocked = c.Boolean(nullable: false),
                        Id = c.Long(nullable: false, identity: true),
                        UserName = c.String(nullable: false, maxLength: 8),
                        ModifiedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SYS_User", t => t.UserId)
                .Index(t => t.UserId);
            
        }
        
        /// <summary>
        /// The step order is required. SQL Server will not drop a table while a foreign key still
        /// references it, so every constraint is removed before any table.
        /// </summary>
        public override void Down()
        {
            // These drops cover each of the foreign keys Up adds, so the table drops below no
            // longer depend on their order. Each drop is identified by table, column and
            // referenced table, matching the definitions in Up.
            DropForeignKey("dbo.UserMachineMapping", "UserId", "dbo.SYS_User");
            DropForeignKey("dbo.UserGroupsMapping", "DistrictId", "dbo.DistrictLU");
            DropForeignKey("dbo.UserGroupsMapping", "UserId", "dbo.SYS_User");
            DropForeignKey("dbo.SYS_User", "SYS_Role_Id", "dbo.SYS_Role");
            DropForeignKey("dbo.UserRole", "RoleId", "dbo.SYS_Role");
            DropForeignKey("dbo.UserRole", "UserId", "dbo.SYS_User");
            DropForeignKey("dbo.SYS_User", "LoginId", "dbo.Logins");
            DropForeignKey("dbo.ApplicationUserDistrictMapping", "DistrictId", "dbo.DistrictLU");
            DropForeignKey("dbo.ApplicationUserDistrictMapping", "ApplicationUserId", "dbo.SYS_User");
            DropForeignKey("dbo.HotelDistrictConfLog", "Hotel_Id", "dbo.HotelLU");
            DropForeignKey("dbo.HotelDistrictConf", "District_Id", "dbo.DistrictLU");
            DropForeignKey("dbo.HotelDistrictConf", "HotelCategory_Id", "dbo.HotelCategoryLU");
            DropForeignKey("dbo.HotelDistrictConf", "Hotel_Id", "dbo.HotelLU");
            DropForeignKey("dbo.ReportedOccupancyLog", "HotelConf_Id", "dbo.HotelDistrictConf");
            // The indexes Up creates on foreign key columns are dropped explicitly before their
            // tables. Primary keys are left to go away with their tables.
            DropIndex("dbo.UserMachineMapping", new[] { "UserId" });
            DropIndex("dbo.UserGroupsMapping", new[] { "DistrictId" });
            DropIndex("dbo.UserGroupsMapping", new[] { "UserId" });
            DropIndex("dbo.UserRole", new[] { "RoleId" });
            DropIndex("dbo.UserRole", new[] { "UserId" });
            DropIndex("dbo.SYS_User", new[] { "SYS_Role_Id" });
            DropIndex("dbo.SYS_User", new[] { "LoginId" });
            DropIndex("dbo.ApplicationUserDistrictMapping", new[] { "DistrictId" });
            DropIndex("dbo.ApplicationUserDistrictMapping", new[] { "ApplicationUserId" });
            DropIndex("dbo.ReportedOccupancyLog", new[] { "HotelConf_Id" });
            DropIndex("dbo.HotelDistrictConfLog", new[] { "Hotel_Id" });
            DropIndex("dbo.HotelDistrictConf", new[] { "District_Id" });
            DropIndex("dbo.HotelDistrictConf", new[] { "HotelCategory_Id" });
            DropIndex("dbo.HotelDistrictConf", new[] { "Hotel_Id" });
            // Tables are dropped roughly in the reverse of their creation order, ending with
            // DistrictLU. Each table's rows are lost with it.
            DropTable("dbo.UserMachineMapping");
            DropTable("dbo.UserGroupsMapping");
            DropTable("dbo.UserRole");
            DropTable("dbo.Logins");
            DropTable("dbo.SYS_User");
            DropTable("dbo.SYS_Role");
            DropTable("dbo.ApplicationUserDistrictMapping");
            DropTable("dbo.ApplicationUser");
            DropTable("dbo.ReportedOccupancyLog");
            DropTable("dbo.HotelDistrictConfLog");
            DropTable("dbo.HotelDistrictConf");
            DropTable("dbo.HotelCategoryLU");
            DropTable("dbo.HotelLU");
            DropTable("dbo.DistrictLU");
        }
    }
}
