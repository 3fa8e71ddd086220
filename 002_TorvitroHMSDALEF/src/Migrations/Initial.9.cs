/*
 * Builds the starting database schema as an Entity Framework code-first migration: Up queues
 * table-creation operations, which the migrations runner turns into SQL for the target database.
 * Tenants is the hub. The application, configuration and audit tables each point to it through a
 * nullable TenantId foreign key, and audit detail rows hang off audit rows. The three application
 * package, version and version-history tables stand alone, with no foreign keys or secondary
 * indexes. Every table gets a bigint identity Id as its primary key, and most carry CreatedById,
 * CreatedOn, ModifiedById and ModifiedOn stamps.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Runs when the database is migrated up to this migration. Each CreateTable call, with its
        /// chained PrimaryKey, ForeignKey and Index calls, only records operations on the
        /// migration, and the runner executes them afterwards. Changing a column here alters the
        /// schema a fresh database receives, so the entity mappings that read these tables must
        /// agree with these names, lengths and nullabilities.
        /// </summary>
        public override void Up()
        {
            // Holds one row per installed client application. The unique index on AppId,
            // AppVersion and NetworkAdapter allows only one row for each app, version and adapter
            // combination, so a second insert with the same three values fails. AppVersion is
            // capped at 8 characters: "10.2.15" (7) fits, but "10.20.150" (9) is rejected. The
            // IsActive and TenantId indexes serve lookups filtered on those columns.
            CreateTable(
                "dbo.QApplication",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        AppId = c.String(nullable: false, maxLength: 64),
                        AppVersion = c.String(nullable: false, maxLength: 8),
                        AppInitializedOn = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        LastOpenedOn = c.DateTime(nullable: false),
                        ClientMachine = c.String(maxLength: 128),
                        NetworkAdapter = c.String(nullable: false, maxLength: 128),
                        CreatedById = c.Long(),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedById = c.Long(),
                        ModifiedOn = c.DateTime(nullable: false),
                        TenantId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Tenants", t => t.TenantId)
                .Index(t => new { t.AppId, t.AppVersion, t.NetworkAdapter }, unique: true, name: "IX_App_ID_Version")
                .Index(t => t.IsActive, name: "IX_App_Active")
                .Index(t => t.TenantId);
            
            // Tenants refer to themselves through the nullable TenantId column, so a tenant row
            // may point at another tenant or at none. TenantCode must be unique across all rows.
            // RowVersion is a SQL Server rowversion that the database changes on every update, and
            // because it is marked as a timestamp, EF uses it as a concurrency token: an update
            // made with a stale value affects no rows and fails.
            CreateTable(
                "dbo.Tenants",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TenantCode = c.String(nullable: false, maxLength: 64),
                        TenantName = c.String(nullable: false, maxLength: 64),
                        Active = c.Boolean(nullable: false),
                        ExpiresOn = c.DateTime(),
                        DbDate = c.DateTime(nullable: false),
                        GraceDays = c.Int(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedById = c.Long(),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedById = c.Long(),
                        ModifiedOn = c.DateTime(nullable: false),
                        TenantId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Tenants", t => t.TenantId)
                .Index(t => t.TenantCode, unique: true, name: "IX_Tenant_TenantCode")
                .Index(t => t.Active, name: "IX_Tenants_Active")
                .Index(t => t.TenantId);
            
            // Stores key/value settings, where Value is unbounded text. Uniqueness covers the pair
            // Key and TenantId, so the same key can appear once per tenant. SQL Server treats
            // NULLs as equal in a unique index, so only one row per Key may have a null TenantId.
            // The composite index leads with Key and has no separate TenantId index, so it mainly
            // serves lookups that start from Key.
            CreateTable(
                "dbo.QApplicationConfigs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Key = c.String(nullable: false, maxLength: 128),
                        Value = c.String(nullable: false),
                        Active = c.Boolean(nullable: false),
                        ForceUpgrade = c.Boolean(nullable: false),
                        CreatedById = c.Long(),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedById = c.Long(),
                        ModifiedOn = c.DateTime(nullable: false),
                        TenantId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Tenants", t => t.TenantId)
                .Index(t => new { t.Key, t.TenantId }, unique: true, name: "IX_AppConfig_Tenant_Key")
                .Index(t => t.Active, name: "IX_AppConfigs_Active");
            
            // Records one audit entry per action on an entity, with the before and after states in
            // PreviousData and NewData as unbounded text. Rows carry only creation stamps, with no
            // modification columns. The composite index orders by EntityType, then EntityId, then
            // TenantId, which suits fetching one entity's history. The CreatedOn index serves
            // time-range queries.
            CreateTable(
                "dbo.QAudit",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Action = c.String(nullable: false, maxLength: 200),
                        EntityId = c.Long(),
                        ParentEntityId = c.Long(),
                        EntityType = c.String(nullable: false, maxLength: 200),
                        NewData = c.String(),
                        PreviousData = c.String(),
                        CreatedById = c.Long(),
                        CreatedOn = c.DateTime(nullable: false),
                        TenantId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Tenants", t => t.TenantId)
                .Index(t => new { t.EntityType, t.EntityId, t.TenantId }, name: "IX_QAudit_EntityType_EntityId")
                .Index(t => t.CreatedOn, name: "IX_QAudit_CreatedOn")
                .Index(t => t.TenantId);
            
            // Each detail row belongs to exactly one audit row, since QAuditId is not nullable.
            // Because of cascadeDelete, deleting an audit row removes all of its details in the
            // same statement, so no orphaned detail rows remain.
            CreateTable(
                "dbo.QAudit_Details",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        QAuditId = c.Long(nullable: false),
                        PropertyName = c.String(nullable: false, maxLength: 128),
                        NewValue = c.String(),
                        PreviousValue = c.String(),
                        ChangedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.QAudit", t => t.QAuditId, cascadeDelete: true)
                .Index(t => t.QAuditId);
            
            // Combines package fields (owner, item, amount, currency, validity) with the version
            // fields also found in QApplicationVersions. The non-null Discriminator column is how
            // EF's table-per-hierarchy mapping records which entity type each row holds. Amount is
            // decimal(18,2), so SQL Server stores 1234.567 rounded to 1234.57. Checksum holds at
            // most 10 characters.
            CreateTable(
                "dbo.QApplicationPackages",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ParentId = c.Long(),
                        OwnerId = c.Long(nullable: false),
                        ItemId = c.Long(nullable: false),
                        ReferenceId = c.Long(),
                        Description = c.String(),
                        Quantity = c.Int(),
                        Sequence = c.Int(),
                        Amount = c.Decimal(precision: 18, scale: 2),
                        Remarks = c.String(),
                        GroupId = c.Long(),
                        CurrencyCode = c.String(nullable: false, maxLength: 6),
                        CategoryId = c.Long(),
                        ValidFrom = c.DateTime(),
                        ValidTo = c.DateTime(),
                        Status = c.Int(nullable: false),
                        IsDefault = c.Boolean(),
                        IsLocked = c.Boolean(nullable: false),
                        AppId = c.String(nullable: false, maxLength: 64),
                        AppVersion = c.String(nullable: false, maxLength: 8),
                        ApplicationId = c.Long(nullable: false),
                        MinVersion = c.String(maxLength: 8),
                        ReleasedOn = c.DateTime(),
                        IsMandatory = c.Boolean(nullable: false),
                        Size = c.Single(nullable: false),
                        Active = c.Boolean(nullable: false),
                        Checksum = c.String(maxLength: 10),
                        Notes = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedById = c.Long(),
                        ModifiedById = c.Long(),
                        SortOrder = c.Int(),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id);
            
            // Holds released client versions. ApplicationId is a required bigint but has no
            // foreign key, so the database does not check that it matches a QApplication row.
            // RowVersion again gives EF optimistic concurrency on updates.
            CreateTable(
                "dbo.QApplicationVersions",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        AppId = c.String(nullable: false, maxLength: 64),
                        AppVersion = c.String(nullable: false, maxLength: 8),
                        ApplicationId = c.Long(nullable: false),
                        MinVersion = c.String(maxLength: 8),
                        ReleasedOn = c.DateTime(),
                        IsMandatory = c.Boolean(nullable: false),
                        Size = c.Single(nullable: false),
                        Active = c.Boolean(nullable: false),
                        Checksum = c.String(maxLength: 10),
                        Notes = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedById = c.Long(),
                        ModifiedById = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Mirrors the QApplicationVersions columns and adds a nullable ParentId. It declares
            // no foreign key or index beyond the primary key, so any link between ParentId and
            // another row depends on the code that writes it.
            CreateTable(
                "dbo.QApplicationVersionHistory",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ParentId = c.Long(),
                        AppId = c.String(nullable: false, maxLength: 64),
                        AppVersion = c.String(nullable: false, maxLength: 8),
                        ApplicationId = c.Long(nullable: false),
                        MinVersion = c.String(maxLength: 8),
                        ReleasedOn = c.DateTime(),
                        IsMandatory = c.Boolean(nullable: false),
                        Size = c.Single(nullable: false),
                        Active = c.Boolean(nullable: false),
                        Checksum = c.String(maxLength: 10),
                        Notes = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedById = c.Long(),
                        ModifiedById = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
    }
}
