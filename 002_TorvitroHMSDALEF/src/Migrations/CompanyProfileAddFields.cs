namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class CompanyProfileAddFields : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CompanyProfileAddFields));
        
        string IMigrationMetadata.Id
        {
            get { return "201911061419560_CompanyProfile-Add-Fields"; }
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
            AddColumn("dbo.CompanyProfile", "Ogrn", c => c.String());
            AddColumn("dbo.CompanyProfile", "Okpo", c => c.String());
            AddColumn("dbo.CompanyProfile", "Okved", c => c.String());
            AddColumn("dbo.CompanyProfile", "BankName", c => c.String());
            AddColumn("dbo.CompanyProfile", "BankBic", c => c.String());
            AddColumn("dbo.CompanyProfile", "PaymentAccount", c => c.String());
            AddColumn("dbo.CompanyProfile", "CorrespondentAccount", c => c.String());
            AddColumn("dbo.CompanyProfile", "AuthDocumentBase", c => c.String());
            AddColumn("dbo.CompanyProfile", "AuthorizedRepresentative", c => c.String());
            AddColumn("dbo.CompanyProfile", "AuthorizedRepresentativePosition", c => c.String());
            AddColumn("dbo.CompanyProfile", "AuthorizedRepresentativePowerOfAttorney", c => c.String());
            AddColumn("dbo.CompanyProfile", "ActualAddress", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyProfile", "ActualAddress");
            DropColumn("dbo.CompanyProfile", "AuthorizedRepresentativePowerOfAttorney");
            DropColumn("dbo.CompanyProfile", "AuthorizedRepresentativePosition");
            DropColumn("dbo.CompanyProfile", "AuthorizedRepresentative");
            DropColumn("dbo.CompanyProfile", "AuthDocumentBase");
            DropColumn("dbo.CompanyProfile", "CorrespondentAccount");
            DropColumn("dbo.CompanyProfile", "PaymentAccount");
            DropColumn("dbo.CompanyProfile", "BankBic");
            DropColumn("dbo.CompanyProfile", "BankName");
            DropColumn("dbo.CompanyProfile", "Okved");
            DropColumn("dbo.CompanyProfile", "Okpo");
            DropColumn("dbo.CompanyProfile", "Ogrn");
        }
    }
}
