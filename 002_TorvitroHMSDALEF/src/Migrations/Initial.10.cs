/*
 * Builds the starting SQL Server schema as an Entity Framework 6 code-based migration, made of 21
 * tables in the dbo schema with their keys, 12 foreign keys and 12 indexes. Up creates each table
 * through the fluent CreateTable builder, chaining PrimaryKey, ForeignKey and Index onto it. Down
 * undoes Up in three passes: it drops every foreign key, then every index, then every table.
 * Because the constraints are gone before any table is dropped, the table drops can run in any
 * order. Any table or constraint added to Up needs a matching step in Down, or rolling back will
 * leave it behind or fail.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Applies the schema. Columns declared without nullable: false, such as c.Long() or
        /// c.DateTime(), are nullable. A string with a maxLength becomes nvarchar of that size, and
        /// a string without one becomes nvarchar(max). Foreign keys declared without cascadeDelete
        /// keep SQL Server's default of no action, so deleting a referenced row fails while rows
        /// still point to it.
        /// </summary>
        public override void Up()
        {
            // PersonId is the only constrained column here, and it is nullable, so a pattern may
            // exist with no person. PersonCategory is a plain number with no foreign key.
            CreateTable(
                "dbo.ActivePatterns",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Token = c.String(maxLength: 2000),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        PersonId = c.Long(),
                        PersonCategory = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Persons", t => t.PersonId)
                .Index(t => t.PersonId);
            
            // Persons is the hub of the schema: ActivePatterns and six Route1 columns reference
            // it, so a person row cannot be deleted while any of those point to it. Code is
            // required and limited to 64 characters, but nothing here makes it unique. Timestamp
            // is a rowversion, which SQL Server sets itself on every insert and update. State_Id
            // is the only foreign key, to States.
            CreateTable(
                "dbo.Persons",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Guid = c.Long(nullable: false),
                        DatabaseId = c.Int(nullable: false),
                        Code = c.String(nullable: false, maxLength: 64),
                        Name = c.String(maxLength: 2000),
                        FatherName = c.String(maxLength: 2000),
                        Surname = c.String(maxLength: 2000),
                        Sex = c.Boolean(),
                        BirthDay = c.DateTime(),
                        EmploymentDate = c.DateTime(),
                        StateCode = c.String(),
                        PersonCodeSentToOS = c.Boolean(),
                        DeactivateDate = c.DateTime(),
                        CategoryCode = c.String(maxLength: 10),
                        GestionalNotes = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        UpdateFromOSTracking = c.Long(),
                        State_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.States", t => t.State_Id)
                .Index(t => t.State_Id);
            
            // RomeCheckpoint_Id is the nullable column that is constrained to RomeCheckpoints,
            // while RomeCheckpointId is required but has no constraint, so the two can hold
            // different values. E55OutcomeFK cascades, so deleting an E55Outcomes row also deletes
            // every tracking row that refers to it. Temperature as decimal(18,2) keeps two
            // decimals, so 36.65 fits as written. PersonId has no foreign key.
            CreateTable(
                "dbo.Route01Tracking",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Guid = c.Long(nullable: false),
                        PersonId = c.Long(),
                        DateOfArrival = c.DateTime(),
                        Temperature = c.Decimal(precision: 18, scale: 2),
                        RomeCheckpoint_Id = c.Long(),
                        RomeCheckpointId = c.Long(nullable: false),
                        PersonCategory = c.Long(),
                        Trashed = c.Int(nullable: false),
                        GateNumber = c.String(nullable: false, maxLength: 64),
                        E55OutcomeFK = c.Long(nullable: false),
                        TransitName = c.String(maxLength: 2000),
                        GenericPositionality = c.String(maxLength: 2000),
                        ServGenericsQuantity = c.Long(nullable: false),
                        ServiceLinearActivity = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        RetrialsCount = c.Long(),
                        LastRetrial = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RomeCheckpoints", t => t.RomeCheckpoint_Id)
                .ForeignKey("dbo.E55Outcomes", t => t.E55OutcomeFK, cascadeDelete: true)
                .Index(t => t.RomeCheckpoint_Id)
                .Index(t => t.E55OutcomeFK);
            
            // Mirrors most Route01Tracking columns under its own identity key AuditId, next to
            // Operation and IsRead. It has no foreign keys and no Timestamp. Id is a plain
            // nullable long here, so audit rows are not tied to a live tracking row and remain
            // after that row is deleted.
            CreateTable(
                "dbo.Route01TrackingAudit",
                c => new
                    {
                        AuditId = c.Long(nullable: false, identity: true),
                        Operation = c.String(maxLength: 2000),
                        IsRead = c.Int(nullable: false),
                        Guid = c.Long(nullable: false),
                        DateOfArrival = c.DateTime(),
                        PersonId = c.Long(),
                        Temperature = c.Decimal(precision: 18, scale: 2),
                        RomeCheckpointId = c.Long(nullable: false),
                        PersonCategory = c.Long(),
                        Trashed = c.Int(nullable: false),
                        GateNumber = c.String(nullable: false, maxLength: 64),
                        E55OutcomeFK = c.Long(nullable: false),
                        TransitName = c.String(maxLength: 2000),
                        GenericPositionality = c.String(maxLength: 2000),
                        ServGenericsQuantity = c.Long(nullable: false),
                        ServiceLinearActivity = c.String(maxLength: 2000),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        RetrialsCount = c.Long(),
                        LastRetrial = c.DateTime(),
                        Id = c.Long(),
                    })
                .PrimaryKey(t => t.AuditId);
            
            // All six constrained columns point to Persons, each with its own index. A single
            // Persons row can be referenced through any of them, and while it is, it cannot be
            // deleted. RomeCheckpointId, RomeCheckpointOutId, RomeCheckpointOut and
            // RomeCheckpointOutNavigation carry no constraint, and the first two are required.
            CreateTable(
                "dbo.Route1",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Guid = c.Long(nullable: false),
                        Role = c.String(maxLength: 2000),
                        Country = c.String(maxLength: 2000),
                        OpenDate = c.DateTime(),
                        OpenIdUser = c.Long(),
                        CloseDate = c.DateTime(),
                        CloseIdUser = c.Long(),
                        RomeCheckpointId = c.Long(nullable: false),
                        RomeCheckpointOut = c.Long(),
                        RomeCheckpointOutId = c.Long(nullable: false),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        CloseIdUserNavigation = c.Long(),
                        OpenIdUserNavigation = c.Long(),
                        RomeCheckpointOutNavigation = c.Long(),
                        RomeCheckpoint_Id = c.Long(),
                        RomeCheckpointOut_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Persons", t => t.CloseIdUser)
                .ForeignKey("dbo.Persons", t => t.CloseIdUserNavigation)
                .ForeignKey("dbo.Persons", t => t.OpenIdUser)
                .ForeignKey("dbo.Persons", t => t.OpenIdUserNavigation)
                .ForeignKey("dbo.Persons", t => t.RomeCheckpoint_Id)
                .ForeignKey("dbo.Persons", t => t.RomeCheckpointOut_Id)
                .Index(t => t.CloseIdUser)
                .Index(t => t.CloseIdUserNavigation)
                .Index(t => t.OpenIdUser)
                .Index(t => t.OpenIdUserNavigation)
                .Index(t => t.RomeCheckpoint_Id)
                .Index(t => t.RomeCheckpointOut_Id);
            
            // Both text columns are required and allow up to 2000 characters. No other table in
            // this migration declares a foreign key to this one.
            CreateTable(
                "dbo.DatabaseOrigins",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 2000),
                        LogicalConnection = c.String(nullable: false, maxLength: 2000),
                    })
                .PrimaryKey(t => t.Id);
            
            // IsActive is an int rather than a bit, so the schema itself does not limit it to two
            // values. Email is required but has no uniqueness constraint.
            CreateTable(
                "dbo.ProductionData",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Email = c.String(nullable: false, maxLength: 2000),
                        IsActive = c.Int(nullable: false),
                        Token = c.String(maxLength: 2000),
                    })
                .PrimaryKey(t => t.Id);
            
            // Checkpoint is an identity primary key. Only PersonCategoryToRoute1 is constrained to
            // PersonCategoryRome. Its maxLength of 128 matches that of PersonCategoryRome.Code.
            CreateTable(
                "dbo.RomeAdmissionPatterns",
                c => new
                    {
                        Checkpoint = c.Long(nullable: false, identity: true),
                        PersonCategoryToRoute0 = c.String(nullable: false, maxLength: 2000),
                        PersonCategoryToRoute1 = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Checkpoint)
                .ForeignKey("dbo.PersonCategoryRome", t => t.PersonCategoryToRoute1)
                .Index(t => t.PersonCategoryToRoute1);
            
            // The key is the string Code itself, not an identity number, so callers supply it. Its
            // 128 limit is what lets RomeAdmissionPatterns.PersonCategoryToRoute1 reference it.
            CreateTable(
                "dbo.PersonCategoryRome",
                c => new
                    {
                        Code = c.String(nullable: false, maxLength: 128),
                        Description = c.String(maxLength: 2000),
                    })
                .PrimaryKey(t => t.Code);
            
            // Unlike the live table, PersonCategoryToRoute1 here is nvarchar(2000) with no
            // constraint, and Checkpoint is a nullable plain long. An audit row therefore keeps
            // its values after the category or pattern it copied is gone.
            CreateTable(
                "dbo.RomeAdmissionPatternsAudit",
                c => new
                    {
                        AuditId = c.Long(nullable: false, identity: true),
                        Operation = c.String(maxLength: 2000),
                        IsRead = c.Int(nullable: false),
                        Checkpoint = c.Long(),
                        PersonCategoryToRoute0 = c.String(nullable: false, maxLength: 2000),
                        PersonCategoryToRoute1 = c.String(nullable: false, maxLength: 2000),
                    })
                .PrimaryKey(t => t.AuditId);
            
            // Has the same columns as RomeCheckpoints apart from the rowversion. SchemeModuleISTCs
            // rows reference it with cascading delete, so deleting a row here removes those rows
            // too.
            CreateTable(
                "dbo.RomeCheckpointAllSchema",
                c => new
                    {
                        CheckpointId = c.Long(nullable: false, identity: true),
                        Description = c.String(maxLength: 2000),
                        Role = c.String(),
                        Country = c.String(),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.CheckpointId);
            
            // Code is the identity key here, so the database assigns it.
            // Route01Tracking.E55OutcomeFK references it with cascading delete.
            CreateTable(
                "dbo.E55Outcomes",
                c => new
                    {
                        Code = c.Long(nullable: false, identity: true),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Code);
            
            // Route01Tracking.RomeCheckpoint_Id references CheckpointId without cascade, so a
            // checkpoint still used by tracking rows cannot be deleted. Role and Country are
            // nvarchar(max).
            CreateTable(
                "dbo.RomeCheckpoints",
                c => new
                    {
                        CheckpointId = c.Long(nullable: false, identity: true),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Role = c.String(),
                        Country = c.String(),
                        CreationDate = c.DateTime(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.CheckpointId);
            
            // IdSchemeModule is required and cascades from RomeCheckpointAllSchema. RomeCheckpoint
            // is a required plain number with no foreign key.
            CreateTable(
                "dbo.SchemeModuleISTCs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        IdSchemeModule = c.Long(nullable: false),
                        RomeCheckpoint = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RomeCheckpointAllSchema", t => t.IdSchemeModule, cascadeDelete: true)
                .Index(t => t.IdSchemeModule);
            
            // Persons.State_Id references Id. StateCode and UnicodeIsoAlpha3 are required, with
            // limits of 64 and 8 characters. The table declares no foreign keys of its own, so
            // CategoryFK, OriginLongCode and DatabaseOrigin5FK are plain columns. Unlike the other
            // tables, its creation and change dates carry the AtOrigin suffix.
            CreateTable(
                "dbo.States",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        StateCode = c.String(nullable: false, maxLength: 64),
                        UnicodeIsoAlpha3 = c.String(nullable: false, maxLength: 8),
                        MinDtMaxMinutes = c.Long(nullable: false),
                        UtcOffset = c.String(maxLength: 8),
                        Description = c.DateTime(),
                        IsEU = c.Boolean(nullable: false),
                        RiskCoefficient = c.Single(nullable: false),
                        IsSchengen = c.Boolean(nullable: false),
                        Language = c.String(maxLength: 10),
                        CategoryFK = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDateAtOrigin = c.DateTime(nullable: false),
                        ChangeDateAtOrigin = c.DateTime(nullable: false),
                        OriginLongCode = c.Long(),
                        DatabaseOrigin5FK = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The key is a uniqueidentifier marked identity, so the database generates it and
            // inserts need not supply one. The annotation is stored with the table under its key
            // with the value [Id].[PersonId]. Down must pass the same key and value when dropping
            // the table. Route01TrackingId is required but not constrained.
            CreateTable(
                "dbo.Route01TrackingConsistencyViolations",
                c => new
                    {
                        Id = c.Guid(nullable: false, identity: true),
                        Route01TrackingId = c.Long(nullable: false),
                        Message = c.String(nullable: false, maxLength: 2000),
                    },
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { 
                        "DynamicFilter_Route01TrackingConsistencyViolation_CompanyFilter",
                        new AnnotationValues(oldValue: null, newValue: "[Id].[PersonId]")
                    },
                })
                .PrimaryKey(t => t.Id);
            
            // This and the four tables after it share one shape: an identity key, an Address of up
            // to 255 characters, and nullable Active and Default flags. Nothing in the schema
            // limits how many rows have Default set.
            CreateTable(
                "dbo.Route01TrackingBioMetricSettings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Address = c.String(maxLength: 255),
                        Active = c.Boolean(),
                        Default = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Same shape as the other settings tables.
            CreateTable(
                "dbo.Route01TrackingHealthMetricSettings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Address = c.String(maxLength: 255),
                        Active = c.Boolean(),
                        Default = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Same shape as the other settings tables.
            CreateTable(
                "dbo.Route01TrackingPortADCSettings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Address = c.String(maxLength: 255),
                        Active = c.Boolean(),
                        Default = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Same shape as the other settings tables.
            CreateTable(
                "dbo.Route01TrackingPortMRZSettings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Address = c.String(maxLength: 255),
                        Active = c.Boolean(),
                        Default = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Last of the five settings tables. Like the others, it has no foreign keys, so it can
            // be dropped at any point in Down.
            CreateTable(
                "dbo.Route01TrackingSearchSettings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Address = c.String(maxLength: 255),
                        Active = c.Boolean(),
                        Default = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Reverses Up. Foreign keys go first because SQL Server refuses to drop a table that
        /// another table still references. For example, PersonCategoryRome is dropped before
        /// RomeAdmissionPatterns, which only works because the constraint between them was removed
        /// earlier.
        /// </summary>
        public override void Down()
        {
            // Removes the six Route1 constraints to Persons. Until all six are gone, Persons
            // cannot be dropped.
            DropForeignKey("dbo.Route1", "RomeCheckpointOut_Id", "dbo.Persons");
            DropForeignKey("dbo.Route1", "RomeCheckpoint_Id", "dbo.Persons");
            DropForeignKey("dbo.Route1", "OpenIdUserNavigation", "dbo.Persons");
            DropForeignKey("dbo.Route1", "OpenIdUser", "dbo.Persons");
            DropForeignKey("dbo.Route1", "CloseIdUserNavigation", "dbo.Persons");
            DropForeignKey("dbo.Route1", "CloseIdUser", "dbo.Persons");
            // Dropping a cascading foreign key needs no special handling; only the constraint
            // itself is removed.
            DropForeignKey("dbo.Route01Tracking", "E55OutcomeFK", "dbo.E55Outcomes");
            DropForeignKey("dbo.SchemeModuleISTCs", "IdSchemeModule", "dbo.RomeCheckpointAllSchema");
            DropForeignKey("dbo.Route01Tracking", "RomeCheckpoint_Id", "dbo.RomeCheckpoints");
            // Removing this constraint is what lets States be dropped before Persons further down.
            DropForeignKey("dbo.Persons", "State_Id", "dbo.States");
            DropForeignKey("dbo.RomeAdmissionPatterns", "PersonCategoryToRoute1", "dbo.PersonCategoryRome");
            DropForeignKey("dbo.ActivePatterns", "PersonId", "dbo.Persons");
            // Indexes are removed before the tables, one call per index created in Up, each named
            // by the same column array.
            DropIndex("dbo.SchemeModuleISTCs", new[] { "IdSchemeModule" });
            DropIndex("dbo.RomeAdmissionPatterns", new[] { "PersonCategoryToRoute1" });
            DropIndex("dbo.Route1", new[] { "RomeCheckpointOut_Id" });
            DropIndex("dbo.Route1", new[] { "RomeCheckpoint_Id" });
            DropIndex("dbo.Route1", new[] { "OpenIdUserNavigation" });
            DropIndex("dbo.Route1", new[] { "OpenIdUser" });
            DropIndex("dbo.Route1", new[] { "CloseIdUserNavigation" });
            DropIndex("dbo.Route1", new[] { "CloseIdUser" });
            DropIndex("dbo.Route01Tracking", new[] { "E55OutcomeFK" });
            DropIndex("dbo.Route01Tracking", new[] { "RomeCheckpoint_Id" });
            DropIndex("dbo.Persons", new[] { "State_Id" });
            DropIndex("dbo.ActivePatterns", new[] { "PersonId" });
            // The five settings tables have no constraints, so they are dropped first.
            DropTable("dbo.Route01TrackingSearchSettings");
            DropTable("dbo.Route01TrackingPortMRZSettings");
            DropTable("dbo.Route01TrackingPortADCSettings");
            DropTable("dbo.Route01TrackingHealthMetricSettings");
            DropTable("dbo.Route01TrackingBioMetricSettings");
            // The removed annotation must repeat the key and value given in Up so that both
            // directions describe the same table.
            DropTable("dbo.Route01TrackingConsistencyViolations",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Route01TrackingConsistencyViolation_CompanyFilter", "[Id].[PersonId]" },
                });
            // States is dropped before Persons. This only succeeds because the State_Id foreign
            // key was already removed.
            DropTable("dbo.States");
            DropTable("dbo.SchemeModuleISTCs");
            DropTable("dbo.RomeCheckpoints");
            DropTable("dbo.E55Outcomes");
            DropTable("dbo.RomeCheckpointAllSchema");
            DropTable("dbo.RomeAdmissionPatternsAudit");
            DropTable("dbo.PersonCategoryRome");
            DropTable("dbo.RomeAdmissionPatterns");
            DropTable("dbo.ProductionData");
            DropTable("dbo.DatabaseOrigins");
            // Route1 goes before Persons. Its constraints are already gone, so this order is not
            // required.
            DropTable("dbo.Route1");
            DropTable("dbo.Route01TrackingAudit");
            DropTable("dbo.Route01Tracking");
            // Persons is dropped before ActivePatterns, which still has a PersonId column. That
            // works only because the constraint between them was removed at the start of Down.
            DropTable("dbo.Persons");
            DropTable("dbo.ActivePatterns");
        }
    }
}
