/*
 * Adds a nullable string ValidationKind column to dict.CustomField on upgrade, and drops it on
 * downgrade, losing any values stored there.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CustomFieldsValidation : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.CustomField", "ValidationKind", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.CustomField", "ValidationKind");
        }
    }
}
