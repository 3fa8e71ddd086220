/*
 * Adds three nullable columns to dict.GuaranteeKind in Up and drops them again in Down, so
 * existing rows simply read null in each new field.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuaranteeKind_Extend : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.GuaranteeKind", "DefaultAmountUnit", c => c.Int());
            // Precision 18 with scale 2 stores up to 16 digits before the point and 2 after, for
            // example 12345.67.
            AddColumn("dict.GuaranteeKind", "AmountParameter", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dict.GuaranteeKind", "PayBeforeArrivalDays", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dict.GuaranteeKind", "PayBeforeArrivalDays");
            DropColumn("dict.GuaranteeKind", "AmountParameter");
            DropColumn("dict.GuaranteeKind", "DefaultAmountUnit");
        }
    }
}
