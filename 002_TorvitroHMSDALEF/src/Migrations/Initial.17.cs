/*
 * Adds the Action and Right tables to the database schema in Up and removes them again in Down.
 * Action is created first because Right holds a foreign key to it. Both tables also reference
 * dbo.Module and dbo.Role, which this migration does not create, so those tables must already
 * exist. Down undoes the work in reverse: foreign keys first, then indexes, then the tables.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    /// <summary>Миграция модели данных Entity Framework</summary>
    public sealed partial class Initial : DbMigration
    {
        /// <remarks>
        /// Повышение версии модели данных Entity Framework до версии "201908070650576_Initial.cs"
        /// </remarks>
        public override void Up()
        {
            // Each Action row must belong to a Module, so ModuleID is required and indexed.
            // RowVersion is a store-generated rowversion timestamp, which Entity Framework can
            // compare on update to detect concurrent edits. DeletedDate is the only nullable date
            // column.
            CreateTable(
                "dbo.Action",
                c =>
                    new
                        {
                            ID = c.Long(nullable: false, identity: true),
                            Name = c.String(nullable: false, maxLength: 64),
                            Code = c.String(nullable: false, maxLength: 8),
                            ModuleID = c.Long(nullable: false),
                            Description = c.String(maxLength: 8),
                            DeletedDate = c.DateTime(),
                            IsTransient = c.Boolean(nullable: false),
                            Order = c.Single(nullable: false),
                            IsInScheme = c.Boolean(nullable: false),
                            Link = c.String(maxLength: 10),
                            Info = c.String(maxLength: 2000),
                            RowVersion =
                                c.Binary(
                                    nullable: false, 
                                    fixedLength: true, 
                                    timestamp: true, 
                                    storeType: "rowversion"),
                            CreateDate = c.DateTime(nullable: false),
                            ChangeDate = c.DateTime(nullable: false),
                            LegalEntityID = c.Long(),
                            RowStatus = c.Long()
                        })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Module", t => t.ModuleID)
                .Index(t => t.ModuleID);
            
            // Every link column is nullable, so a right may name any mix of role, action, user,
            // user group or object. Only RoleID and ActionID get foreign keys and indexes. UserID,
            // UserGroupID and ObjectID are plain columns with no constraint. The Action table must
            // already exist here because ActionID points to it.
            CreateTable(
                "dbo.Right",
                c =>
                    new
                        {
                            ID = c.Long(nullable: false, identity: true),
                            RoleID = c.Long(),
                            ActionID = c.Long(),
                            UserID = c.Long(),
                            UserGroupID = c.Long(),
                            ObjectID = c.Long(),
                            Info = c.String(maxLength: 2000),
                            RowVersion =
                                c.Binary(
                                    nullable: false, 
                                    fixedLength: true, 
                                    timestamp: true, 
                                    storeType: "rowversion"),
                            CreateDate = c.DateTime(nullable: false),
                            ChangeDate = c.DateTime(nullable: false),
                            LegalEntityID = c.Long(),
                            RowStatus = c.Long()
                        })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Action", t => t.ActionID)
                .ForeignKey("dbo.Role", t => t.RoleID)
                .Index(t => t.RoleID)
                .Index(t => t.ActionID);
        }
        
        /// <remarks>
        /// Понижение версии модели данных Entity Framework до предыдущей версии
        /// </remarks>
        public override void Down()
        {
            // The constraints are removed before the tables so that neither drop is blocked by a
            // reference. The Module and Role tables themselves are left in place.
            DropForeignKey("dbo.Right", "RoleID", "dbo.Role");
            DropForeignKey("dbo.Right", "ActionID", "dbo.Action");
            DropForeignKey("dbo.Action", "ModuleID", "dbo.Module");
            // The indexes created in Up are dropped explicitly before their tables.
            DropIndex("dbo.Right", new[] { "ActionID" });
            DropIndex("dbo.Right", new[] { "RoleID" });
            DropIndex("dbo.Action", new[] { "ModuleID" });
            // Right goes first because it referenced Action.
            DropTable("dbo.Right");
            DropTable("dbo.Action");
        }
    }
}
