/*
 * Adds two columns to dbo.EntityChangeLogEntries: a nullable binary EntityData and a required
 * boolean GzipCompressed. Down drops them in the reverse order that Up added them.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class EntityLog_AddGzip : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.EntityChangeLogEntries", "EntityData", c => c.Binary());
            AddColumn("dbo.EntityChangeLogEntries", "GzipCompressed", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.EntityChangeLogEntries", "GzipCompressed");
            DropColumn("dbo.EntityChangeLogEntries", "EntityData");
        }
    }
}
