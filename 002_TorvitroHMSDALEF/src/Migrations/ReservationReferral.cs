/*
 * Adds a nullable Guid ReferralId to Reservation and fills it in for existing rows.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReservationReferral : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "ReferralId", c => c.Guid());
            // newid() is evaluated per row, so each existing reservation gets its own value.
            Sql("update Reservation set ReferralId=newid()");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Reservation", "ReferralId");
        }
    }
}
