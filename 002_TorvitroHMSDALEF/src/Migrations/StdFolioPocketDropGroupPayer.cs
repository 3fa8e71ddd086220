/*
 * Remaps standard folio pockets whose payer value is 4 to payer value 1. Down is empty, so the
 * remap is not reversed.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class StdFolioPocketDropGroupPayer : DbMigration
    {
        public override void Up()
        {
            Sql("update dict.StandardFolioPocket set FolioPocketPayer=1 where FolioPocketPayer=4");
        }
        
        public override void Down()
        {

        }
    }
}
