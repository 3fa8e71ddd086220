namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class InvoiceFolioType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.InvoiceType", "RequireZeroBalanceOnClose", c => c.Boolean(nullable: false));
            AddColumn("dict.InvoiceType", "ApplicableFolioTypes", c => c.String(unicode: false));
            Sql("update dict.InvoiceType set ApplicableFolioTypes='Reservation,GuestProfile,GroupBooking,CompanyProfile'");
        }
        
        public override void Down()
        {
            DropColumn("dict.InvoiceType", "ApplicableFolioTypes");
            DropColumn("dict.InvoiceType", "RequireZeroBalanceOnClose");
        }
    }
}
