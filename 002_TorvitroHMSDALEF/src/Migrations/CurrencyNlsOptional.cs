/*
 * Makes the currency NLS code column optional on Up, and required again on Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class CurrencyNlsOptional : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dict.Currency", "NlsCode", c => c.String());
        }
        
        public override void Down()
        {
            // This fails if any currency row holds a null code by then.
            AlterColumn("dict.Currency", "NlsCode", c => c.String(nullable: false));
        }
    }
}
