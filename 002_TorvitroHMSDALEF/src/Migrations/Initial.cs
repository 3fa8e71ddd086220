using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "common.APPLICATION_LOG",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        MSG_TYPE = c.String(maxLength: 2),
                        MESSAGE = c.String(maxLength: 2000),
                        TMS = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CREATION_TIME = c.DateTime(nullable: false),
                        LAST_CALL_TIME = c.DateTime(nullable: false),
                        EXPIRE_TIME = c.Long(),
                        HIT_COUNT = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.COUNTRY",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ISO = c.String(nullable: false, maxLength: 64),
                        COUNTRY_NAME = c.String(maxLength: 512),
                        ISO2 = c.String(maxLength: 64),
                        NAME = c.String(maxLength: 64),
                        LANGUAGE_CODE = c.String(maxLength: 64),
                        CURRENCY_CODE = c.String(maxLength: 64),
                        SUPPORTED = c.Boolean(nullable: false),
                        LATITUDE = c.String(),
                        LONGITUDE = c.String(),
                        MODIFIED_DATE = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.REF_TABLE",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        REFERENCE_TABLE_ID = c.Long(nullable: false),
                        REFERENCED_ID = c.Long(nullable: false),
                        CREATION_TIME = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.DB_TEXTS",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        COMP_NAME = c.String(nullable: false, maxLength: 64),
                        CHANGED_WHEN = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.ENTITY_LINK",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        PARENT_ID = c.Long(nullable: false),
                        CHILD_ID = c.Long(nullable: false),
                        CREATION_TIME = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.ENTITY_ORDER",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        PARENT_ID = c.Long(nullable: false),
                        CHILD_ID = c.Long(nullable: false),
                        SORT_ORDER = c.Int(nullable: false),
                        CREATION_TIME = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "common.FEATURE",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        NAME = c.String(),
                        ACTIVE = c.Boolean(nullable: false),
                        PRICE = c.Decimal(precision: 18, scale: 2),
                        ACTIVATED_TILL = c.DateTime(),
                        SEATS = c.Long(),
                        ORGANISATION_ID = c.Long(nullable: false),
                        CALLS_IN_PERIOD = c.Long(),
                        CALLS_PER_PERIOD = c.Long(),
                        EXPIRE_TIME = c.Long(),
                        CALL_PERIOD_FORMAT = c.String(maxLength: 2000),
                        TMS = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CREATION_TIME = c.DateTime(nullable: false),
                        LAST_UPDATE_TIME = c.DateTime(nullable: false),
                        LAST_CALL_TIME = c.Long(),
                        HIT_COUNT = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.CS_CUSTOMER_CONTACTS",
                c => new
                    {
                        CS_CUSTOMER_ID = c.Long(nullable: false, identity: true),
                        COMPANY_NAME = c.String(nullable: false),
                        CONTACT_NAME = c.String(nullable: false),
                        ORGANISATION_ID = c.Long(nullable: false),
                        CONTACT_EMAIL = c.String(maxLength: 2000),
                        TMS = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CREATION_TIME = c.DateTime(nullable: false),
                        LAST_CALL_TIME = c.DateTime(nullable: false),
                        EXPIRE_TIME = c.Long(),
                        HIT_COUNT = c.Long(),
                    })
                .PrimaryKey(t => t.CS_CUSTOMER_ID);
            
            CreateTable(
                "common.ENTITY_PRICE",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        PARENT_TYPE = c.Int(nullable: false),
                        PARENT_ID = c.Int(nullable: false),
                        PARENT_TABLE = c.String(nullable: false, maxLength: 64),
                        COUNTRY = c.String(nullable: false, maxLength: 8),
                        PRICE = c.Long(nullable: false),
                        CURRENCY = c.String(maxLength: 8),
                        BEGIN_TIME = c.DateTime(),
                        IS_DEFAULT = c.Boolean(nullable: false),
                        PROVIDER = c.Single(nullable: false),
                        LICENSE_TYPE = c.Boolean(nullable: false),
                        TYPE = c.String(maxLength: 10),
                        DESCRIPTION = c.String(maxLength: 2000),
                        TMS = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CREATION_TIME = c.DateTime(nullable: false),
                        LAST_CALL_TIME = c.DateTime(nullable: false),
                        EXPIRE_TIME = c.Long(),
                        HIT_COUNT = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("common.ENTITY_PRICE");
            DropTable("dbo.CS_CUSTOMER_CONTACTS");
            DropTable("common.FEATURE");
            DropTable("common.ENTITY_ORDER");
            DropTable("common.ENTITY_LINK");
            DropTable("common.DB_TEXTS");
            DropTable("common.REF_TABLE");
            DropTable("common.COUNTRY");
            DropTable("common.APPLICATION_LOG");
        }
    }
}
