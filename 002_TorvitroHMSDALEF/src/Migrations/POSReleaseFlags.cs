namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class POSReleaseFlags : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(POSReleaseFlags));

        string IMigrationMetadata.Id
        {
            get { return "201810231159116_POS-Release-Flags"; }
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
            AddColumn("dict.PointOfSale", "AllowReleasePastServices", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dict.PointOfSale", "AllowReleaseFutureServices", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.PointOfSale", "AllowReleaseFutureServices");
            DropColumn("dict.PointOfSale", "AllowReleasePastServices");
        }
    }
}
