/*
 * Links credit card operations to an optional external device: Up adds a nullable key column, an
 * index and a foreign key, and Down undoes them in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class CreditCardOperationExternalDeviceAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CreditCardOperation", "ExternalDeviceId", c => c.Long());
            CreateIndex("dbo.CreditCardOperation", "ExternalDeviceId");
            AddForeignKey("dbo.CreditCardOperation", "ExternalDeviceId", "dict.ExternalDevice", "Id");
        }
        
        public override void Down()
        {
            // The foreign key is dropped first, since the column cannot be dropped while a
            // constraint still references it.
            DropForeignKey("dbo.CreditCardOperation", "ExternalDeviceId", "dict.ExternalDevice");
            DropIndex("dbo.CreditCardOperation", new[] { "ExternalDeviceId" });
            DropColumn("dbo.CreditCardOperation", "ExternalDeviceId");
        }
    }
}
