namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class GeoCodeParent : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GeoCodeParent));

        string IMigrationMetadata.Id
        {
            get { return "201811231113260_GeoCode-Parent"; }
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
            AddColumn("dict.GeoCode", "Parent", c => c.String());
            AddColumn("dict.GeoCode", "GrandParent", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.GeoCode", "GrandParent");
            DropColumn("dict.GeoCode", "Parent");
        }
    }
}
