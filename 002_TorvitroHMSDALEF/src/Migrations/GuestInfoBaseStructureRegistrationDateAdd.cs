/*
 * Adds a nullable string Structure column to GuestInfoBase and a nullable DateTime
 * RegistrationDate column to DocumentData; Down drops both in reverse order, discarding any values
 * stored in them.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class GuestInfoBaseStructureRegistrationDateAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "Structure", c => c.String());
            AddColumn("dbo.DocumentData", "RegistrationDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DocumentData", "RegistrationDate");
            DropColumn("dbo.GuestInfoBase", "Structure");
        }
    }
}
