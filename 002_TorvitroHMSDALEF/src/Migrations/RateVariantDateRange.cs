namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RateVariantDateRange : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RateVariantDateRange));

        public override void Up()
        {
            AddColumn("dict.RateVariant", "DateRange_DateTimeFrom", c => c.DateTime());
            AddColumn("dict.RateVariant", "DateRange_DateTimeTo", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dict.RateVariant", "DateRange_DateTimeTo");
            DropColumn("dict.RateVariant", "DateRange_DateTimeFrom");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201610110614032_RateVariant-DateRange"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
