/*
 * Registers an Entity Framework 6 migration whose Up and Down change no schema, so applying it
 * only records its Id and the model snapshot from the Target resource in the migration history.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class GuestProfileGuids : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810180838568_GuestProfile-Guids"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <summary>
        /// ResourceManager(Type) looks up resources by this class's full name, so renaming or
        /// moving the class breaks the Target lookup.
        /// </summary>
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(GuestProfileGuids));
    }
}
