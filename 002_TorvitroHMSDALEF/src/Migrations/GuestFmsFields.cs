namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class GuestFmsFields : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ReservationGuest", "ArrivalDate", c => c.DateTime());
            AddColumn("dbo.ReservationGuest", "DepartureDate", c => c.DateTime());
            AddColumn("dbo.ReservationGuest", "LegalRepresentative", c => c.String());
            AddColumn("dbo.ReservationGuest", "PreviousVisitAddress", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ReservationGuest", "PreviousVisitAddress");
            DropColumn("dbo.ReservationGuest", "LegalRepresentative");
            DropColumn("dbo.ReservationGuest", "DepartureDate");
            DropColumn("dbo.ReservationGuest", "ArrivalDate");
        }
    }
}
