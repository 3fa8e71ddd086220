/*
 * Deletes rate-variant matrix cells that belong to neither a row nor a column, and leaves cells
 * with either key set.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RateVariantDropEmptyCells : DbMigration
    {
        public override void Up()
        {
            Sql(@"
DELETE FROM 
    dict.RateVariantMatrixCell 
WHERE 
    RateVariantMatrixRowId IS NULL 
    AND RateVariantMatrixColumnId IS NULL
");
        }
        
        public override void Down()
        {
        }
    }
}
