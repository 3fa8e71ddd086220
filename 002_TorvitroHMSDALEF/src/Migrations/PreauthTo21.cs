namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class PreauthTo21 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PreauthTo21));
        
        string IMigrationMetadata.Id
        {
            get { return "201611011350262_PreauthTo2.1"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.CompanyProfile", "ContractNumber", c => c.String());
            AddColumn("dbo.CleaningAssignment", "CompleteDate", c => c.DateTime());
            AddColumn("dbo.Reservation", "FactArrivalDateTime", c => c.DateTime());
            AddColumn("dbo.Reservation", "FactDepartureDateTime", c => c.DateTime());
            AddColumn("dbo.ReservationTimeline", "PaymentShareFraction_Numerator", c => c.Int(nullable: false));
            AddColumn("dbo.ReservationTimeline", "PaymentShareFraction_Denominator", c => c.Int(nullable: false));
            Sql("update ReservationTimeline set [PaymentShareFraction_Numerator] = [PaymentsShareCoefficient]*100 ,[PaymentShareFraction_Denominator] = 100");
            AddColumn("dbo.RepairRequest", "AfterCleaningTypeId", c => c.Long());
            AddColumn("dict.RepairType", "AfterCleaningTypeId", c => c.Long());
            CreateIndex("dbo.RepairRequest", "AfterCleaningTypeId");
            CreateIndex("dict.RepairType", "AfterCleaningTypeId");
            AddForeignKey("dbo.RepairRequest", "AfterCleaningTypeId", "dict.CleaningType", "Id");
            AddForeignKey("dict.RepairType", "AfterCleaningTypeId", "dict.CleaningType", "Id");
            DropColumn("dict.GuaranteeKind", "LocalCurrencyCreditLimit");
            DropColumn("dbo.ReservationTimeline", "PaymentsShareCoefficient");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ReservationTimeline", "PaymentsShareCoefficient", c => c.Decimal(nullable: false, precision: 18, scale: 2, defaultValueSql: "0"));
            AddColumn("dict.GuaranteeKind", "LocalCurrencyCreditLimit", c => c.Decimal(precision: 18, scale: 2, defaultValueSql: "-1"));
            DropForeignKey("dict.RepairType", "AfterCleaningTypeId", "dict.CleaningType");
            DropForeignKey("dbo.RepairRequest", "AfterCleaningTypeId", "dict.CleaningType");
            DropIndex("dict.RepairType", new[] { "AfterCleaningTypeId" });
            DropIndex("dbo.RepairRequest", new[] { "AfterCleaningTypeId" });
            DropColumn("dict.RepairType", "AfterCleaningTypeId");
            DropColumn("dbo.RepairRequest", "AfterCleaningTypeId");
            DropColumn("dbo.ReservationTimeline", "PaymentShareFraction_Denominator");
            DropColumn("dbo.ReservationTimeline", "PaymentShareFraction_Numerator");
            DropColumn("dbo.Reservation", "FactDepartureDateTime");
            DropColumn("dbo.Reservation", "FactArrivalDateTime");
            DropColumn("dbo.CleaningAssignment", "CompleteDate");
            DropColumn("dbo.CompanyProfile", "ContractNumber");
        }
    }
}
