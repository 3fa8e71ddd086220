namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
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
