namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddStandardFolioPocketIsPrintingByDefault : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddStandardFolioPocketIsPrintingByDefault));
        
        string IMigrationMetadata.Id
        {
            get { return "201507071636077_AddStandardFolioPocketIsPrintingByDefault"; }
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
            AddColumn("dict.StandardFolioPocket", "IsPrintingByDefault", c => c.Boolean(nullable: false, defaultValue: false));
            Sql( @"
update dict.StandardFolioPocket set
    IsPrintingByDefault = 1
where 
    Id = (select top 1 Id from dict.StandardFolioPocket order by SortOrder)
");
        }
        
        public override void Down()
        {
            DropColumn("dict.StandardFolioPocket", "IsPrintingByDefault");
        }
    }
}
