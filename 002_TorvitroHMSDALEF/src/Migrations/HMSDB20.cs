/*
 * Makes no schema change, so applying it only records its Id and model snapshot in the history
 * table.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class HMSDB20 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
