/*
 * Schema migration adding a SerializedTags column to dbo.UserProfile, which Down removes again.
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
    
    public partial class UserProfileAddTags : DbMigration
    {
        public override void Up()
        {
            // The column is a nullable string with no length given, so existing profiles get NULL.
            // Rolling back discards any stored tags.
            AddColumn("dbo.UserProfile", "SerializedTags", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.UserProfile", "SerializedTags");
        }
    }
}
