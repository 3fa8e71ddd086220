/*
 * Adds a zero-balance-on-close flag and a comma-separated list of applicable folio types to
 * standard folio pockets, and a folio type to pocket credit limits. Up then seeds data: it fills
 * the new columns based on IsNonCashTransfer, inserts two standard pockets, and links existing
 * folio pockets to them, finding the new rows by name. The columns are added first because every
 * later SQL statement writes to them. Down drops only the three columns.
 */
using System.Linq;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class StandardFolioPocketApplicableFolioTypes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.StandardFolioPocket", "RequireZeroBalanceOnClose", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dict.StandardFolioPocket", "ApplicableFolioTypes", c => c.String());
            AddColumn("dict.StandardFolioPocketCreditLimit", "FolioType", c => c.Int(nullable: false));
            // Enum.GetNames returns names in the enum's value order, so this keeps only Invoice
            // and CompanyInvoice and joins them in that order, e.g. "Invoice,CompanyInvoice" if
            // Invoice has the smaller value.
            var common = string.Join(",",
                Enum.GetNames(typeof(FolioType))
                .Where(n=>n == FolioType.Invoice.ToString()||n ==FolioType.CompanyInvoice.ToString()));
            Sql("update dict.StandardFolioPocket set ApplicableFolioTypes='"+common+"' where IsNonCashTransfer=0");
            var commonTransfers = string.Join(",",
                Enum.GetNames(typeof(FolioType))
                .Where(n=>n == FolioType.Invoice.ToString()||n ==FolioType.CompanyInvoice.ToString()));
            Sql("update dict.StandardFolioPocket set ApplicableFolioTypes='" + commonTransfers + "' where IsNonCashTransfer=1");
            // Non-cash transfer pockets must reach a zero balance before closing, while all other
            // pockets keep the false default.
            Sql("update dict.StandardFolioPocket set RequireZeroBalanceOnClose=1 where IsNonCashTransfer=1");

            // The insert runs only when at least one property exists, and it attaches the pocket
            // to whichever property TOP 1 returns.
            Sql(@"if exists (select * from dict.Property)
            INSERT INTO dict.StandardFolioPocket 
            (IsNonCashTransfer, FolioPocketPayer, Name, Code, PropertyId, SystemCode, DeletedDate, IsActive, SortOrder, IsSystemRecord, Color, SerializedTags, ModifiedDate, CreatedDate, ModifiedUserId, CreatedUserId, IsPrintingByDefault, RequireZeroBalanceOnClose, ApplicableFolioTypes)
            VALUES(0, 0, N'Основной карман компании', N'КОМП',(SELECT TOP 1 Id from dict.Property), NULL, NULL, 1, 0.0, 0, NULL, NULL, GETDATE(), GETDATE(), NULL, NULL, 0, 0, N'CompanyProfile') ");
            // Pockets of type 2 folios that have no standard pocket are linked to the pocket
            // inserted above and renamed to match it. The lookup is by name, so this statement
            // must run after the insert.
            Sql(@"UPDATE fp SET fp.StandardFolioPocketId=(SELECT ID FROM dict.StandardFolioPocket WHERE Name=N'Основной карман компании'), fp.Name=N'Основной карман компании'
                  FROM  FolioPocket fp 
                  LEFT JOIN Folio f  ON f.Id=fp.FolioId
                  WHERE f.Type=2 AND fp.StandardFolioPocketId IS NULL");
            Sql(@"if exists (select * from dict.Property)
            INSERT INTO dict.StandardFolioPocket 
            (IsNonCashTransfer, FolioPocketPayer, Name, Code, PropertyId, SystemCode, DeletedDate, IsActive, SortOrder, IsSystemRecord, Color, SerializedTags, ModifiedDate, CreatedDate, ModifiedUserId, CreatedUserId, IsPrintingByDefault, RequireZeroBalanceOnClose, ApplicableFolioTypes)
            VALUES(0, 0, N'Основной карман профиля', N'ПРОФ', (SELECT TOP 1 Id from dict.Property), NULL, NULL, 1, 0.0, 0, NULL, NULL, GETDATE(), GETDATE(), NULL, NULL, 0, 0, N'GuestProfile') ");
            // For type 1 folios, only pockets still carrying the default pocket name are relinked,
            // so pockets with custom names stay unattached.
            Sql(@"UPDATE fp SET fp.StandardFolioPocketId = (SELECT ID FROM dict.StandardFolioPocket WHERE Name = N'Основной карман профиля'), fp.Name = N'Основной карман профиля'
                    FROM FolioPocket fp
                    LEFT JOIN Folio f ON f.Id = fp.FolioId
                    WHERE f.Type = 1 AND fp.StandardFolioPocketId IS NULL AND fp.Name = N'Карман по умолчанию'");
        }
        
        public override void Down()
        {
            DropColumn("dict.StandardFolioPocketCreditLimit", "FolioType");
            DropColumn("dict.StandardFolioPocket", "ApplicableFolioTypes");
            DropColumn("dict.StandardFolioPocket", "RequireZeroBalanceOnClose");
        }
    }
}
