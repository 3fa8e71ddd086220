namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RateAddMaxExtraHours : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RateAddMaxExtraHours));
        
        string IMigrationMetadata.Id
        {
            get { return "201508291853239_Rate-AddMaxExtraHours"; }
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
            AddColumn("dict.Rate", "MaxExtraHoursCount", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.Rate", "MaxExtraHoursCount");
        }
    }
}
