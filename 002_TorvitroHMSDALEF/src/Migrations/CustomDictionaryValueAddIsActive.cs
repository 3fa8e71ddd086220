/*
 * Schema migration that adds a required IsActive flag to dict.CustomDictionaryValue, and drops it
 * again when rolled back.
 */
using System;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CustomDictionaryValueAddIsActive : DbMigration
    {
        public override void Up()
        {
            // The default of true fills in rows that already exist, because a non-nullable column
            // cannot be added empty, so every existing value starts active.
            AddColumn("dict.CustomDictionaryValue", "IsActive", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dict.CustomDictionaryValue", "IsActive");
        }
    }
}
