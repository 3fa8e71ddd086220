/*
 * Entity Framework 6 migration that splits dict.Rate's single MaxExtraHoursCount limit into an
 * early-in limit and a late-out limit. Up renames the old column to MaxEarlyInHoursCount so its
 * values stay, adds a nullable MaxLateOutHoursCount and copies each row's early-in value into it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class RateEILOLimits : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            RenameColumn("dict.Rate", "MaxExtraHoursCount", "MaxEarlyInHoursCount");
            AddColumn("dict.Rate", "MaxLateOutHoursCount", c => c.Int());
            // This must run after AddColumn so the new column exists. For example, a rate with
            // limit 3 ends with both limits 3, and a null stays null.
            Sql("update dict.Rate set MaxLateOutHoursCount = MaxEarlyInHoursCount");
        }
        
        public override void Down()
        {
            // Down keeps the early-in values under the old name; late-out values are lost with the
            // dropped column.
            RenameColumn("dict.Rate", "MaxEarlyInHoursCount", "MaxExtraHoursCount");
            DropColumn("dict.Rate", "MaxLateOutHoursCount");
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810021356557_Rate-EILO-Limits"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(RateEILOLimits));
    }
}
