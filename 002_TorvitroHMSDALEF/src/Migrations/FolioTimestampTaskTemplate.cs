namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FolioTimestampTaskTemplate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FolioTimestampTaskTemplate));
        
        string IMigrationMetadata.Id
        {
            get { return "201909182046400_Folio-Timestamp-Task-Template"; }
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
            AddColumn("dbo.Folio", "Timestamp", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
            AddColumn("dbo.FolioPocket", "Timestamp", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
            AddColumn("task.TaskType", "TaskNameTemplates", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("task.TaskType", "TaskNameTemplates");
            DropColumn("dbo.FolioPocket", "Timestamp");
            DropColumn("dbo.Folio", "Timestamp");
        }
    }
}
