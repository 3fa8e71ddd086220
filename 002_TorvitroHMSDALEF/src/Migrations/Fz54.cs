/*
 * Adds fiscal-receipt fields as new columns across several dictionary tables,
 * dbo.ExternalDeviceOperation and dbo.UserProfile. The kind and agent columns are required ints,
 * and the descriptive fields are nullable strings. Down drops the same eleven columns in reverse
 * order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Fz54 : DbMigration
    {
        public override void Up()
        {
            // Required with no explicit default, so existing transaction codes need a value from
            // the provider; for ints that is 0.
            AddColumn("dict.TransactionCode", "PaymentKind", c => c.Int(nullable: false));
            AddColumn("dict.TransactionCode", "GoodKind", c => c.Int(nullable: false));
            // These string columns allow null, so existing business units stay empty until filled
            // in.
            AddColumn("dict.BusinessUnit", "TaxIdentificationNumber", c => c.String());
            AddColumn("dict.BusinessUnit", "Address", c => c.String());
            AddColumn("dict.BusinessUnit", "GeneralManagerName", c => c.String());
            AddColumn("dict.BusinessUnit", "Phones", c => c.String());
            // Required, like the GoodKind columns below, so existing rows get the int default of
            // 0.
            AddColumn("dict.BusinessUnit", "AgentType", c => c.Int(nullable: false));
            AddColumn("dbo.ExternalDeviceOperation", "CustomerContact", c => c.String());
            AddColumn("dbo.UserProfile", "TaxIdentificationNumber", c => c.String());
            AddColumn("dict.ServiceItem", "GoodKind", c => c.Int(nullable: false));
            AddColumn("dict.ServiceGroup", "GoodKind", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Each drop mirrors one AddColumn in Up, and no data is kept.
        /// </summary>
        public override void Down()
        {
            DropColumn("dict.ServiceGroup", "GoodKind");
            DropColumn("dict.ServiceItem", "GoodKind");
            DropColumn("dbo.UserProfile", "TaxIdentificationNumber");
            DropColumn("dbo.ExternalDeviceOperation", "CustomerContact");
            DropColumn("dict.BusinessUnit", "AgentType");
            DropColumn("dict.BusinessUnit", "Phones");
            DropColumn("dict.BusinessUnit", "GeneralManagerName");
            DropColumn("dict.BusinessUnit", "Address");
            DropColumn("dict.BusinessUnit", "TaxIdentificationNumber");
            DropColumn("dict.TransactionCode", "GoodKind");
            DropColumn("dict.TransactionCode", "PaymentKind");
        }
    }
}
