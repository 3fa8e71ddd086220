/*
 * Drops ConvertLocalPriceOnPayment from dict.TransactionCode, and its values are lost.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransactionCodeRemoveRecalc : DbMigration
    {
        public override void Up()
        {
            DropColumn("dict.TransactionCode", "ConvertLocalPriceOnPayment");
        }
        
        public override void Down()
        {
            // Rolling back re-creates the column with false for every existing row.
            AddColumn("dict.TransactionCode", "ConvertLocalPriceOnPayment", c => c.Boolean(nullable: false, defaultValue: false));
        }
    }
}
