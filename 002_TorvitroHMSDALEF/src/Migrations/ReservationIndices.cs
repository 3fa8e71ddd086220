namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class ReservationIndices : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Reservation", "Status", c => c.String(maxLength: 8));
            CreateIndex("dbo.Reservation", "Status");
            CreateIndex("dbo.Reservation", "ArrivalDate");
            CreateIndex("dbo.Reservation", "DepartureDate");
            CreateIndex("dbo.Reservation", "ActualArrivalDate");
            CreateIndex("dbo.Reservation", "ActualDepartureDate");
            CreateIndex("dbo.Reservation", "CrsAccount");
        }
        
        public override void Down()
        {
            DropIndex("dbo.Reservation", new[] { "CrsAccount" });
            DropIndex("dbo.Reservation", new[] { "ActualDepartureDate" });
            DropIndex("dbo.Reservation", new[] { "ActualArrivalDate" });
            DropIndex("dbo.Reservation", new[] { "DepartureDate" });
            DropIndex("dbo.Reservation", new[] { "ArrivalDate" });
            DropIndex("dbo.Reservation", new[] { "Status" });
            AlterColumn("dbo.Reservation", "Status", c => c.String());
        }
    }
}
