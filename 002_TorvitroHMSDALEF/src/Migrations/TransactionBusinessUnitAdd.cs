/*
 * Links transactions to an optional business unit through a nullable key and a foreign key to
 * dict.BusinessUnit, with no index created here; Down removes the constraint, then the column.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class TransactionBusinessUnitAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Transaction", "BusinessUnitId", c => c.Long());
            AddForeignKey("dbo.Transaction", "BusinessUnitId", "dict.BusinessUnit", "Id");
        }
        
        public override void Down()
        {
            // The constraint has to be removed before the column it uses.
            DropForeignKey("dbo.Transaction", "BusinessUnitId", "dict.BusinessUnit");
            DropColumn("dbo.Transaction", "BusinessUnitId");
        }
    }
}
