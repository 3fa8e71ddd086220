/*
 * Adds a non-null Irrevocable flag to dbo.Reservation, default false, then sets it to true for
 * reservations with status OUT; Down drops the column.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class ReservationIrrevocable : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "Irrevocable", c => c.Boolean(nullable: false,defaultValue:false));
            Sql(@"UPDATE r SET r.[Irrevocable] = 1 FROM dbo.Reservation r WHERE r.[Status]='OUT'");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Reservation", "Irrevocable");
        }
    }
}
