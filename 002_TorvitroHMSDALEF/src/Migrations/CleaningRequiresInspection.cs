namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningRequiresInspection : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningRequiresInspection));
        
        string IMigrationMetadata.Id
        {
            get { return "201511070859060_Cleaning-RequiresInspection"; }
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
            AddColumn("dict.RoomTypeAvailableCleaning", "RequiresInspection", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.RoomTypeAvailableCleaning", "RequiresInspection");
        }
    }
}
