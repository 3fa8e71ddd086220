/*
 * Adds an index and a cascading foreign key on ItemQCMainID in each QC table. Its Id sorts between
 * those of the 18th_June and 19th_June migrations, so it runs between them.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class NewDevelopmentMigration_19th_June_2019 : DbMigration
    {
        public override void Up()
        {
            CreateIndex("dbo.QCDates", "ItemQCMainID");
            CreateIndex("dbo.QCMeasurements", "ItemQCMainID");
            CreateIndex("dbo.QCPhysicalCheckups", "ItemQCMainID");
            // Because of cascadeDelete, deleting an ItemQCMains row also deletes its QC rows.
            // ItemQCMainID is still nullable at this point, so rows with no parent stay.
            AddForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // Keys are dropped before their indexes, which reverses Up.
            DropForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains");
            DropIndex("dbo.QCPhysicalCheckups", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCMeasurements", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCDates", new[] { "ItemQCMainID" });
        }
    }
}
