namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class QuotaItemCompanyProfileIdAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.QuotaItem", "CompanyProfileId", c => c.Long());
            CreateIndex("dbo.QuotaItem", "CompanyProfileId");
            AddForeignKey("dbo.QuotaItem", "CompanyProfileId", "dbo.CompanyProfile", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.QuotaItem", "CompanyProfileId", "dbo.CompanyProfile");
            DropIndex("dbo.QuotaItem", new[] { "CompanyProfileId" });
            DropColumn("dbo.QuotaItem", "CompanyProfileId");
        }
    }
}
