/*
 * Lets custom field values belong to a user profile through an optional indexed foreign key, and
 * adds an optional birth date to profiles; Down undoes both.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UserProfileCustomFields : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing custom field values stay valid without a
            // profile.
            AddColumn("dbo.CustomFieldValue", "UserProfileId", c => c.Long());
            AddColumn("dbo.UserProfile", "BirthDate", c => c.DateTime());
            CreateIndex("dbo.CustomFieldValue", "UserProfileId");
            AddForeignKey("dbo.CustomFieldValue", "UserProfileId", "dbo.UserProfile", "Id");
        }
        
        public override void Down()
        {
            // The key and index are removed before their column is dropped.
            DropForeignKey("dbo.CustomFieldValue", "UserProfileId", "dbo.UserProfile");
            DropIndex("dbo.CustomFieldValue", new[] { "UserProfileId" });
            DropColumn("dbo.UserProfile", "BirthDate");
            DropColumn("dbo.CustomFieldValue", "UserProfileId");
        }
    }
}
