/*
 * Extends the schema with postal codes, a guest tax number and full residence address, and a set
 * of nullable text columns holding company registration, bank and signatory details for business
 * units. Up adds every column and then indexes the guest Zip column; Down undoes the same steps in
 * reverse order. The class is partial, and its other half supplies the migration Id and Target
 * model that Entity Framework uses to track whether this migration has been applied.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewPaymentRequisites : DbMigration
    {
        public override void Up()
        {
            // Columns with maxLength become bounded-length strings; none is marked non-nullable,
            // so rows that already exist receive NULL in each new column.
            AddColumn("dbo.CompanyProfile", "PostAddressZip", c => c.String(maxLength: 16));
            AddColumn("dbo.CompanyProfile", "LegalAddressZip", c => c.String(maxLength: 16));
            AddColumn("dbo.GuestInfoBase", "TaxNumber", c => c.String(maxLength: 32));
            AddColumn("dbo.GuestInfoBase", "Zip", c => c.String(maxLength: 16));
            AddColumn("dbo.GuestInfoBase", "ResidenceAddressFull", c => c.String(maxLength: 256));
            // The business-unit columns give no maxLength, so on SQL Server they are created as
            // nvarchar(max).
            AddColumn("dict.BusinessUnit", "Kpp", c => c.String());
            AddColumn("dict.BusinessUnit", "Ogrn", c => c.String());
            AddColumn("dict.BusinessUnit", "Okpo", c => c.String());
            AddColumn("dict.BusinessUnit", "Okved", c => c.String());
            AddColumn("dict.BusinessUnit", "BankName", c => c.String());
            AddColumn("dict.BusinessUnit", "BankCity", c => c.String());
            AddColumn("dict.BusinessUnit", "BankBic", c => c.String());
            AddColumn("dict.BusinessUnit", "PaymentAccount", c => c.String());
            AddColumn("dict.BusinessUnit", "CorrespondentAccount", c => c.String());
            AddColumn("dict.BusinessUnit", "AuthDocumentBase", c => c.String());
            AddColumn("dict.BusinessUnit", "AuthorizedRepresentative", c => c.String());
            AddColumn("dict.BusinessUnit", "AuthorizedRepresentativePosition", c => c.String());
            AddColumn("dict.BusinessUnit", "AuthorizedRepresentativePowerOfAttorney", c => c.String());
            AddColumn("dict.BusinessUnit", "ReceiverName", c => c.String());
            // Runs after Zip is added; its 16-character limit keeps the column usable as an index
            // key.
            CreateIndex("dbo.GuestInfoBase", "Zip");
        }
        
        public override void Down()
        {
            // The index goes first because SQL Server will not drop a column that an index still
            // covers.
            DropIndex("dbo.GuestInfoBase", new[] { "Zip" });
            DropColumn("dict.BusinessUnit", "ReceiverName");
            DropColumn("dict.BusinessUnit", "AuthorizedRepresentativePowerOfAttorney");
            DropColumn("dict.BusinessUnit", "AuthorizedRepresentativePosition");
            DropColumn("dict.BusinessUnit", "AuthorizedRepresentative");
            DropColumn("dict.BusinessUnit", "AuthDocumentBase");
            DropColumn("dict.BusinessUnit", "CorrespondentAccount");
            DropColumn("dict.BusinessUnit", "PaymentAccount");
            DropColumn("dict.BusinessUnit", "BankBic");
            DropColumn("dict.BusinessUnit", "BankCity");
            DropColumn("dict.BusinessUnit", "BankName");
            DropColumn("dict.BusinessUnit", "Okved");
            DropColumn("dict.BusinessUnit", "Okpo");
            DropColumn("dict.BusinessUnit", "Ogrn");
            DropColumn("dict.BusinessUnit", "Kpp");
            DropColumn("dbo.GuestInfoBase", "ResidenceAddressFull");
            DropColumn("dbo.GuestInfoBase", "Zip");
            DropColumn("dbo.GuestInfoBase", "TaxNumber");
            DropColumn("dbo.CompanyProfile", "LegalAddressZip");
            DropColumn("dbo.CompanyProfile", "PostAddressZip");
        }
    }
}
