namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningInspectorComments : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningInspectorComments));
        
        string IMigrationMetadata.Id
        {
            get { return "201511071602463_Cleaning-InspectorComments"; }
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
            AddColumn("dbo.CleaningAssignment", "InspectedUserId", c => c.Long());
            AddColumn("dbo.CleaningAssignment", "Comment", c => c.String());
            CreateIndex("dbo.CleaningAssignment", "InspectedUserId");
            AddForeignKey("dbo.CleaningAssignment", "InspectedUserId", "security.User", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.CleaningAssignment", "InspectedUserId", "security.User");
            DropIndex("dbo.CleaningAssignment", new[] { "InspectedUserId" });
            DropColumn("dbo.CleaningAssignment", "Comment");
            DropColumn("dbo.CleaningAssignment", "InspectedUserId");
        }
    }
}
