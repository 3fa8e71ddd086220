namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDevelopmentMigration_19th_June : DbMigration
    {
        /// <summary>
        /// Makes ItemQCMainID required on the three QC tables. This fails if any existing row holds
        /// null there. The index and key that the earlier migration put on ItemQCMainID are dropped
        /// first, as the server refuses to alter a column they depend on, and made again after.
        /// </summary>
        public override void Up()
        {
            DropForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains");
            DropIndex("dbo.QCDates", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCMeasurements", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCPhysicalCheckups", new[] { "ItemQCMainID" });
            AlterColumn("dbo.QCDates", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCDates", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCMeasurements", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCPhysicalCheckups", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime(nullable: false));
            // These indexes back the foreign keys added below. Each table's index is created
            // before that table's key.
            CreateIndex("dbo.QCDates", "ItemQCMainID");
            CreateIndex("dbo.QCMeasurements", "ItemQCMainID");
            CreateIndex("dbo.QCPhysicalCheckups", "ItemQCMainID");
            AddForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            DropColumn("dbo.QCDates", "CreatedOn");
            DropColumn("dbo.QCMeasurements", "CreatedOn");
            DropColumn("dbo.QCPhysicalCheckups", "CreatedOn");
        }
        
        /// <summary>
        /// Keys are dropped before the indexes they depend on, and both are dropped before
        /// ItemQCMainID is relaxed back to nullable; then both are made again as the earlier
        /// migration left them.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime(nullable: false));
            AddColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime(nullable: false));
            AddColumn("dbo.QCDates", "CreatedOn", c => c.DateTime(nullable: false));
            DropForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains");
            DropIndex("dbo.QCPhysicalCheckups", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCMeasurements", new[] { "ItemQCMainID" });
            DropIndex("dbo.QCDates", new[] { "ItemQCMainID" });
            AlterColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCPhysicalCheckups", "ItemQCMainID", c => c.Long());
            AlterColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCMeasurements", "ItemQCMainID", c => c.Long());
            AlterColumn("dbo.QCDates", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCDates", "ItemQCMainID", c => c.Long());
            CreateIndex("dbo.QCPhysicalCheckups", "ItemQCMainID");
            CreateIndex("dbo.QCMeasurements", "ItemQCMainID");
            CreateIndex("dbo.QCDates", "ItemQCMainID");
            AddForeignKey("dbo.QCPhysicalCheckups", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCMeasurements", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
            AddForeignKey("dbo.QCDates", "ItemQCMainID", "dbo.ItemQCMains", "ID", cascadeDelete: true);
        }
    }
}
