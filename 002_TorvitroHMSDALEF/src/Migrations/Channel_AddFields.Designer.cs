using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Linq.Expressions;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class Channel_AddFields : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("ch.Channel", "Url", c => c.String(maxLength: 256));
            AddColumn("ch.Channel", "HotelCode", c => c.String(maxLength: 64));
            AddColumn("ch.Channel", "UserName", c => c.String(maxLength: 64));
            AddColumn("ch.Channel", "Password", c => c.String(maxLength: 64));
            AddColumn("ch.Channel", "OnlinePaymentCompanyId", c => c.Long());
            AlterColumn("ch.Channel", "TypeName", c => c.String(nullable: false, maxLength: 64));
            CreateIndex("ch.Channel", "OnlinePaymentCompanyId");
            AddForeignKey("ch.Channel", "OnlinePaymentCompanyId", "dbo.CompanyProfile", "Id");
            Sql("update ch.Channel set TypeName='Travelline' where TypeName='Travelline2'");

            Sql(@"
            UPDATE dict.Report
            SET Code = LEFT(N'W' + Code, 8)
            WHERE
                [uri] like '%Warehouse%'
                AND Code LIKE 'STA_%'
 
            UPDATE dict.Report
            SET Code = N'RCP_CRP'
            WHERE
                [Name] = N'Отчёт кассира с авансами'
            AND Code = N'RCP_CRС1'
            AND [Uri] LIKE '%Common%'
 
            UPDATE dict.Report
            SET Code = N'GRP_CQD'
            WHERE
                [Name] = N'Квоты компаний детально'
            AND Code = 'GRP_GBD'
            AND [Uri] LIKE '%Common%'
 
            UPDATE dict.Report
            SET Code = N'GRP_CQD'
            WHERE
                [Name] = N'Квоты компаний детально'
            AND Code = 'GRP_GBD'
            AND [Uri] LIKE '%Common%'");
        }
        
        public override void Down()
        {
            DropForeignKey("ch.Channel", "OnlinePaymentCompanyId", "dbo.CompanyProfile");
            DropIndex("ch.Channel", new[] { "OnlinePaymentCompanyId" });
            AlterColumn("ch.Channel", "TypeName", c => c.String(nullable: false));
            DropColumn("ch.Channel", "OnlinePaymentCompanyId");
            DropColumn("ch.Channel", "Password");
            DropColumn("ch.Channel", "UserName");
            DropColumn("ch.Channel", "HotelCode");
            DropColumn("ch.Channel", "Url");
        }

        string IMigrationMetadata.Id
        {
            get { return "202009041432344_Channel_AddFields"; }
        }
        
        string IMigrationMetadata.Source => null;
        
        string IMigrationMetadata.Target => Resources.GetString("Target");

        private readonly ResourceManager Resources = new ResourceManager(typeof(Channel_AddFields));
    }
}
