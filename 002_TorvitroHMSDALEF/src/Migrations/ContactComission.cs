/*
 * Adds ordering and commission fields to the Contract table; Down drops them in the reverse order,
 * so a rollback returns the table to its earlier shape.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ContactComission : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Contract", "Order", c => c.Int(nullable: false));
            // Precision 18 with scale 2 stores amounts with two decimal places.
            AddColumn("dbo.Contract", "ComissionAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Contract", "ComissionUnit", c => c.Int(nullable: false));

        }
        
        public override void Down()
        {
            DropColumn("dbo.Contract", "ComissionUnit");
            DropColumn("dbo.Contract", "ComissionAmount");
            DropColumn("dbo.Contract", "Order");
        }
    }
}
