namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Linq;
    using System.Resources;
    
    /// <summary>
    /// Перемещение визовых целей с клиента на размещение
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class MoveVisitPurpose : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropForeignKey("dbo.VisaData", "VisitPurposeId", "dict.VisitPurpose");
            DropIndex("dbo.VisaData", new[] { "VisitPurposeId" });
            AddColumn("dbo.ReservationGuest", "VisitPurposeId", c => c.Long());
            CreateIndex("dbo.ReservationGuest", "VisitPurposeId");
            AddForeignKey("dbo.ReservationGuest", "VisitPurposeId", "dict.VisitPurpose", "Id");
            Sql(@"update dbo.ReservationGuest set VisitPurposeId = 
                (
                    select vd.VisitPurposeId 
                    from dbo.VisaData vd, dbo.GuestInfoBase gib 
                    where gib.Id = dbo.ReservationGuest.Id and gib.VisaDataId = vd.Id)");
            DropColumn("dbo.VisaData", "VisitPurposeId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.VisaData", "VisitPurposeId", c => c.Long());
            Sql(@"update dbo.VisaData set VisitPurposeId = 
                (
                    select top 1 rg.VisitPurposeId 
                    from dbo.ReservationGuest rg, dbo.GuestInfoBase gib 
                    where gib.Id = rg.Id and gib.VisaDataId = dbo.VisaData.Id and rg.VisitPurposeId is not null)");
            DropForeignKey("dbo.ReservationGuest", "VisitPurposeId", "dict.VisitPurpose");
            DropIndex("dbo.ReservationGuest", new[] { "VisitPurposeId" });
            DropColumn("dbo.ReservationGuest", "VisitPurposeId");
            CreateIndex("dbo.VisaData", "VisitPurposeId");
            AddForeignKey("dbo.VisaData", "VisitPurposeId", "dict.VisitPurpose", "Id");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201705251450490_Move-VisitPurpose"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(MoveVisitPurpose));
    }
}
