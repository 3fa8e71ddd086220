namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class CleaningScore : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningScore));
        
        string IMigrationMetadata.Id
        {
            get { return "201910231008337_Cleaning-Score"; }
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
            AddColumn("dbo.CleaningAssignment", "CleaningScore", c => c.Int(nullable: false));
            AddColumn("dbo.CleaningAssignment", "CleaningNotes", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CleaningAssignment", "CleaningNotes");
            DropColumn("dbo.CleaningAssignment", "CleaningScore");
        }
    }
}
