namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EntityChangeLogTypeLimit : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EntityChangeLogTypeLimit));
        
        string IMigrationMetadata.Id
        {
            get { return "201508190750114_EntityChangeLog-TypeLimit"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AlterColumn("dbo.EntityChangeLogEntries", "EntityType", c => c.String(maxLength: 128));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.EntityChangeLogEntries", "EntityType", c => c.String());
        }
    }
}
