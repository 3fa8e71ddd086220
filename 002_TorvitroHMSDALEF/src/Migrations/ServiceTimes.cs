namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ServiceTimes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.ServiceItem", "TimeStart", c => c.Time(precision: 7));
            AddColumn("dict.ServiceItem", "TimeEnd", c => c.Time(precision: 7));
        }
        
        public override void Down()
        {
            DropColumn("dict.ServiceItem", "TimeEnd");
            DropColumn("dict.ServiceItem", "TimeStart");
        }
    }
}
