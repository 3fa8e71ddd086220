/*
 * Creates three QC tables that share one shape: a code, a description, tenant ids and two columns
 * linking to dbo.ItemQCMains. The first link, ItemQCMainID, is nullable and bare here. The second
 * is a separately named *_ItemQCMain_ID column that gets the index and foreign key in this
 * migration. The migration also adds a required ClientGLID to dbo.VGeneralMasters. Down runs the
 * exact reverse: keys, then indexes, then the column, then the tables. The 19th_June_2019 and
 * 19th_June migrations later put an index and a cascading key on ItemQCMainID.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDevelopmentMigration_18th_June : DbMigration
    {
        public override void Up()
        {
            // ItemQCMainID and QCDate_ItemQCMain_ID are both nullable, so a date row can exist
            // with no parent.
            CreateTable(
                "dbo.QCDates",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 25),
                        Description = c.String(maxLength: 50),
                        ItemQCMainID = c.Long(),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        QCDate_ItemQCMain_ID = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Same layout as QCDates, with QCMeasurement_ItemQCMain_ID as its key column.
            CreateTable(
                "dbo.QCMeasurements",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 25),
                        Description = c.String(maxLength: 50),
                        ItemQCMainID = c.Long(),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        QCMeasurement_ItemQCMain_ID = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Same layout again, but here the key column name is shortened to
            // QCPhyChk_ItemQCMain_ID.
            CreateTable(
                "dbo.QCPhysicalCheckups",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 25),
                        Description = c.String(maxLength: 50),
                        ItemQCMainID = c.Long(),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        QCPhyChk_ItemQCMain_ID = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // The column is non-nullable and has no default; EF's SQL Server generator fills 0 for
            // existing rows, so the add succeeds on a table that already has data.
            AddColumn("dbo.VGeneralMasters", "ClientGLID", c => c.Long(nullable: false));
            // Each table gets one single-column index per tenant id and one for its link column,
            // so lookups by client, institution or parent can use an index.
            CreateIndex("dbo.QCDates", "ClientID");
            CreateIndex("dbo.QCDates", "InstitutionID");
            CreateIndex("dbo.QCDates", "QCDate_ItemQCMain_ID");
            CreateIndex("dbo.QCMeasurements", "ClientID");
            CreateIndex("dbo.QCMeasurements", "InstitutionID");
            CreateIndex("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID");
            CreateIndex("dbo.QCPhysicalCheckups", "ClientID");
            CreateIndex("dbo.QCPhysicalCheckups", "InstitutionID");
            CreateIndex("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID");
            // Keys are added once the tables and indexes exist. Without cascadeDelete, deleting an
            // ItemQCMains row that QC rows still point at fails.
            AddForeignKey("dbo.QCDates", "QCDate_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
            AddForeignKey("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
            AddForeignKey("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID", "dbo.ItemQCMains", "ID");
        }
        
        public override void Down()
        {
            // Mirrors Up in reverse order: keys first, then indexes, then the added column, then
            // the tables.
            DropForeignKey("dbo.QCPhysicalCheckups", "QCPhyChk_ItemQCMain_ID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCMeasurements", "QCMeasurement_ItemQCMain_ID", "dbo.ItemQCMains");
            DropForeignKey("dbo.QCDates", "QCDate_ItemQCMain_ID", "dbo.ItemQCMains");
            DropIndex("dbo.QCPhysicalCheckups", new[] { "QCPhyChk_ItemQCMain_ID" });
            DropIndex("dbo.QCPhysicalCheckups", new[] { "InstitutionID" });
            DropIndex("dbo.QCPhysicalCheckups", new[] { "ClientID" });
            DropIndex("dbo.QCMeasurements", new[] { "QCMeasurement_ItemQCMain_ID" });
            DropIndex("dbo.QCMeasurements", new[] { "InstitutionID" });
            DropIndex("dbo.QCMeasurements", new[] { "ClientID" });
            DropIndex("dbo.QCDates", new[] { "QCDate_ItemQCMain_ID" });
            DropIndex("dbo.QCDates", new[] { "InstitutionID" });
            DropIndex("dbo.QCDates", new[] { "ClientID" });
            // Dropping ClientGLID discards its values.
            DropColumn("dbo.VGeneralMasters", "ClientGLID");
            // Tables go last, once no key of theirs remains; every QC row is lost.
            DropTable("dbo.QCPhysicalCheckups");
            DropTable("dbo.QCMeasurements");
            DropTable("dbo.QCDates");
        }
    }
}
