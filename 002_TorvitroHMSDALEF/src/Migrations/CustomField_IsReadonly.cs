/*
 * Adds non-null IsReadonly (default false) and PerLine (default 0) columns to dict.CustomField;
 * Down drops both.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CustomField_IsReadonly : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.CustomField", "IsReadonly", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dict.CustomField", "PerLine", c => c.Int(nullable: false, defaultValue: 0));
            // The default fills every existing row with 0, so each existing row ends up with
            // PerLine 4.
            Sql("update dict.CustomField set PerLine = 4 where PerLine = 0");
        }
        
        public override void Down()
        {
            DropColumn("dict.CustomField", "PerLine");
            DropColumn("dict.CustomField", "IsReadonly");
        }
    }
}
