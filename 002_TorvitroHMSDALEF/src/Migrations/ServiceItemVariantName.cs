namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ServiceItemVariantName : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ServiceItemVariantName));
        
        string IMigrationMetadata.Id
        {
            get { return "201909212217333_ServiceItemVariant-Name"; }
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
            AlterColumn("dict.ServiceItemVariant", "Name", c => c.String());
        }
        
        public override void Down()
        {
            AlterColumn("dict.ServiceItemVariant", "Name", c => c.String(maxLength: 64));
        }
    }
}
