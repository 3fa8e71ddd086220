/*
 * Adds a required property reference to channel quotas, filling it from each row's quota before
 * making it non-null.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class ChannelQuotas_Add_Property : DbMigration
    {
        public override void Up()
        {
            this.AddColumn("ch.ChannelQuota", "PropertyId", c => c.Long(nullable: true));
            // A channel quota whose QuotaId matches no quota keeps a null, and the non-null change
            // below then fails.
            this.Sql("UPDATE ch.ChannelQuota SET PropertyId = q.PropertyId FROM dbo.Quota q WHERE q.Id = QuotaId");
            this.AlterColumn("ch.ChannelQuota", "PropertyId", c => c.Long(nullable: false));
            this.CreateIndex("ch.ChannelQuota", "PropertyId");
            this.AddForeignKey("ch.ChannelQuota", "PropertyId", "dict.Property", "Id");
        }
        
        public override void Down()
        {
            // Key and index go first so the column can be dropped.
            this.DropForeignKey("ch.ChannelQuota", "PropertyId", "dict.Property");
            this.DropIndex("ch.ChannelQuota", new[] { "PropertyId" });
            this.DropColumn("ch.ChannelQuota", "PropertyId");
        }
    }
}
