namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDevelopmentMigration_19th_June : DbMigration
    {
        /// <summary>
        /// Makes ItemQCMainID required on the three QC tables. This fails if any existing row holds
        /// null there.
        /// </summary>
        public override void Up()
        {
            AlterColumn("dbo.QCDates", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCDates", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCMeasurements", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.QCPhysicalCheckups", "ItemQCMainID", c => c.Long(nullable: false));
            AlterColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime(nullable: false));
            // These indexes back the foreign keys added below. Each table's index is created
            // before that table's key.
            CreateIndex("dbo.QCDates", "QCDate_ItemQCMain_ID");
            CreateIndex("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID");
            CreateIndex("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID");
            AddForeignKey("dbo.QCDates", "QCDate_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
            AddForeignKey("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
            AddForeignKey("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
            DropColumn("dbo.QCDates", "CreatedOn");
            DropColumn("dbo.QCMeasurements", "CreatedOn");
            DropColumn("dbo.QCPhysicalCheckups", "CreatedOn");
        }
        
        /// <summary>
        /// Keys are dropped before the indexes they depend on, and both are dropped before the
        /// columns are relaxed back to nullable.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime(nullable: false));
            AddColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime(nullable: false));
            AddColumn("dbo.QCDates", "CreatedOn", c => c.DateTime(nullable: false));
            DropForeignKey("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCDates", "QCDate_ItemQCMain_ID", "dbo.ItemQCMains");
            DropIndex("dbo.QCPhysicalCheckups", new[] { "QCPhyChk_ItemQCMain_ID" });
            DropIndex("dbo.QCMeasurements", new[] { "QCMeasurement_ItemQCMain_ID" });
            DropIndex("dbo.QCDates", new[] { "QCDate_ItemQCMain_ID" });
            AlterColumn("dbo.QCPhysicalCheckups", "CreatedOn", c => c.DateTime());
            AlterColumn("dbo.QCPhysicalCheckups", "ItemQCMainID", c => c.Long());
            AlterColumn("dbo.QCMeasurements", "CreatedOn", c => c.DateTime());
            AlterColumn("dbo.QCMeasurements", "ItemQCMainID", c => c.Long());
            AlterColumn("dbo.QCDates", "CreatedOn", c => c.DateTime());
            AlterColumn("dbo.QCDates", "ItemQCMainID", c => c.Long());
        }
    }
}
