/*
 * Adds an optional text column for fiscal error details to external device operations; Down drops
 * the column along with any values stored in it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class ExternalDeviceOperationAddFiscalError : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ExternalDeviceOperation", "FiscalError", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ExternalDeviceOperation", "FiscalError");
        }
    }
}
