/*
 * Adds an optional DeletedDate column to dict.ServiceItemVariant and drops it again on rollback.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ServiceItemVariantDeletedDate : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing rows need no default value.
            AddColumn("dict.ServiceItemVariant", "DeletedDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dict.ServiceItemVariant", "DeletedDate");
        }
    }
}
