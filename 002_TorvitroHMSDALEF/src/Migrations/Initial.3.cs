namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;

    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Prst_Measurement_Unit_Tbl",
                c => new
                    {
                        Measurement_Unit_Id = c.Long(nullable: false, identity: true),
                        Group_Id = c.Long(nullable: false),
                        Prst_State = c.Long(nullable: false),
                        Unit_Value = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Valid_From = c.DateTime(nullable: false),
                        Valid_To = c.DateTime(),
                        Unit_Description = c.String(maxLength: 2000),
                        Prst_Tstamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Prst_CreatedBy = c.DateTime(nullable: false),
                        Prst_CreationDate = c.DateTime(nullable: false),
                        Prst_LstUpdUSerId = c.Long(),
                        Prst_UpdUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Measurement_Unit_Id);
            
            CreateTable(
                "dbo.Prst_Tracking_Event_Tbl",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        User_Id = c.Long(),
                        Prst_State = c.Long(nullable: false),
                        Active = c.Boolean(nullable: false),
                        Event_Order = c.Int(nullable: false),
                        Event_Name = c.String(nullable: false, maxLength: 64),
                        Event_Description = c.String(nullable: false, maxLength: 8),
                        Pharmacy_Id = c.Long(nullable: false),
                        Tracking_Description = c.String(maxLength: 8),
                        Event_Date = c.DateTime(),
                        Is_Processed = c.Boolean(nullable: false),
                        Event_Weight = c.Single(nullable: false),
                        Is_Visible = c.Boolean(nullable: false),
                        Module_Id = c.String(maxLength: 10),
                        Comment = c.String(maxLength: 2000),
                        Prst_Tstamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Prst_CreatedBy = c.DateTime(nullable: false),
                        Prst_CreationDate = c.DateTime(nullable: false),
                        Prst_LstUpdUSerId = c.Long(),
                        Prst_UpdUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Prst_Location_Tbl",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        User_Id = c.Long(),
                        Prst_State = c.Long(nullable: false),
                        Parent_Location_Id = c.Long(),
                        Capacity = c.Int(),
                        Active = c.Boolean(nullable: false),
                        Type = c.String(maxLength: 32),
                        Is_Default = c.Boolean(nullable: false),
                        Current_Usage_Rate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Location_Type_Id = c.Long(),
                        Is_Storage = c.Boolean(nullable: false),
                        Department_Id = c.Long(),
                        Allow_Sale = c.Boolean(nullable: false),
                        Allow_Purchase = c.Boolean(nullable: false),
                        Allow_Transfer = c.Boolean(nullable: false),
                        Allow_Return = c.Boolean(nullable: false),
                        Allow_Consumption = c.Boolean(nullable: false),
                        Manager_Id = c.Long(),
                        Code = c.String(nullable: false, maxLength: 64),
                        Name = c.String(nullable: false, maxLength: 8),
                        Pharmacy_Id = c.Long(nullable: false),
                        Short_Name = c.String(maxLength: 8),
                        Closing_Date = c.DateTime(),
                        Is_Closed = c.Boolean(nullable: false),
                        Usage_Weight = c.Single(nullable: false),
                        Is_Visible = c.Boolean(nullable: false),
                        Module_Id = c.String(maxLength: 10),
                        Comment = c.String(maxLength: 2000),
                        Prst_Tstamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Prst_CreatedBy = c.DateTime(nullable: false),
                        Prst_CreationDate = c.DateTime(nullable: false),
                        Prst_LstUpdUSerId = c.Long(),
                        Prst_UpdUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Prst_Group_Tbl",
                c => new
                    {
                        Group_Id = c.Long(nullable: false, identity: true),
                        Prst_State = c.Long(nullable: false),
                        Module_Id = c.String(),
                        Group_Name = c.String(maxLength: 2000),
                        Prst_Tstamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Prst_CreatedBy = c.DateTime(nullable: false),
                        Prst_CreationDate = c.DateTime(nullable: false),
                        Prst_LstUpdUSerId = c.Long(),
                        Prst_UpdUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Group_Id);
            
        }

        public override void Down()
        {
            DropTable("dbo.Prst_Group_Tbl");
            DropTable("dbo.Prst_Location_Tbl");
            DropTable("dbo.Prst_Tracking_Event_Tbl");
            DropTable("dbo.Prst_Measurement_Unit_Tbl");
        }
    }
}
