namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FolioPocketTypeNonNullable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FolioPocketTypeNonNullable));

        public override void Up()
        {
           
           Sql(@"if not exists (select * from dict.StandardFolioPocket where Code=N'КОМП') and exists(select * from FolioPocket)
            INSERT INTO dict.StandardFolioPocket 
            (IsNonCashTransfer, FolioPocketPayer, Name, Code, PropertyId, SystemCode, DeletedDate, IsActive, SortOrder, IsSystemRecord, Color, SerializedTags, ModifiedDate, CreatedDate, ModifiedUserId, CreatedUserId, IsPrintingByDefault, RequireZeroBalanceOnClose, ApplicableFolioTypes)
            VALUES(0, 0, N'Основной карман компании', N'КОМП',(SELECT TOP 1 Id from dict.Property), NULL, NULL, 1, 0.0, 0, NULL, NULL, GETDATE(), GETDATE(), NULL, NULL, 0, 0, N'CompanyProfile') ");

            Sql(@"UPDATE fp SET fp.StandardFolioPocketId=(SELECT ID FROM dict.StandardFolioPocket WHERE Code=N'КОМП'), fp.Name=N'Основной карман компании'
                  FROM  FolioPocket fp 
                  LEFT JOIN Folio f  ON f.Id=fp.FolioId
                  WHERE f.Type = 2 AND fp.StandardFolioPocketId IS NULL");

            Sql(@"if not exists (select * from dict.StandardFolioPocket where Code=N'ПРОФ') and exists(select * from FolioPocket)
            INSERT INTO dict.StandardFolioPocket 
            (IsNonCashTransfer, FolioPocketPayer, Name, Code, PropertyId, SystemCode, DeletedDate, IsActive, SortOrder, IsSystemRecord, Color, SerializedTags, ModifiedDate, CreatedDate, ModifiedUserId, CreatedUserId, IsPrintingByDefault, RequireZeroBalanceOnClose, ApplicableFolioTypes)
            VALUES(0, 0, N'Основной карман профиля', N'ПРОФ', (SELECT TOP 1 Id from dict.Property), NULL, NULL, 1, 0.0, 0, NULL, NULL, GETDATE(), GETDATE(), NULL, NULL, 0, 0, N'GuestProfile') ");

            Sql(@"UPDATE fp SET fp.StandardFolioPocketId = (SELECT ID FROM dict.StandardFolioPocket WHERE Code=N'ПРОФ'), fp.Name = N'Основной карман профиля'
                    FROM FolioPocket fp
                    LEFT JOIN Folio f ON f.Id = fp.FolioId
                    WHERE f.Type = 1 AND fp.StandardFolioPocketId IS NULL AND fp.Name = N'Карман по умолчанию'");

            Sql(@"if not exists (select * from dict.StandardFolioPocket where Code=N'ГРП') and exists(select * from FolioPocket)
            INSERT INTO dict.StandardFolioPocket 
            (IsNonCashTransfer, FolioPocketPayer, Name, Code, PropertyId, SystemCode, DeletedDate, IsActive, SortOrder, IsSystemRecord, Color, SerializedTags, ModifiedDate, CreatedDate, ModifiedUserId, CreatedUserId, IsPrintingByDefault, RequireZeroBalanceOnClose, ApplicableFolioTypes)
            VALUES(0, 0, N'Основной карман группы', N'ГРП', (SELECT TOP 1 Id from dict.Property), NULL, NULL, 1, 0.0, 0, NULL, NULL, GETDATE(), GETDATE(), NULL, NULL, 0, 0, N'GroupBooking') ");

            Sql(@"UPDATE fp SET fp.StandardFolioPocketId = (SELECT ID FROM dict.StandardFolioPocket WHERE Code=N'ГРП'), fp.Name = N'Основной карман группы'
                    FROM FolioPocket fp
                    LEFT JOIN Folio f ON f.Id = fp.FolioId
                    WHERE f.Type = 4 AND fp.StandardFolioPocketId IS NULL AND fp.Name = N'Карман по умолчанию'");

            DropIndex("dbo.FolioPocket", new[] { "StandardFolioPocketId" });
            AlterColumn("dbo.FolioPocket", "StandardFolioPocketId", c => c.Long(nullable: false));
            CreateIndex("dbo.FolioPocket", "StandardFolioPocketId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.FolioPocket", new[] { "StandardFolioPocketId" });
            AlterColumn("dbo.FolioPocket", "StandardFolioPocketId", c => c.Long());
            CreateIndex("dbo.FolioPocket", "StandardFolioPocketId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201610101248418_FolioPocket-Type-NonNullable"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
