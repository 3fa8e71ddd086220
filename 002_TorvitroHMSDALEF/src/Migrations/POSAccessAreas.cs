namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class POSAccessAreas : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.PointOfSale", "InAreas", c => c.String());
            AddColumn("dict.PointOfSale", "OutAreas", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.PointOfSale", "OutAreas");
            DropColumn("dict.PointOfSale", "InAreas");
        }
    }
}
