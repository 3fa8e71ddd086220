namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Timeline_IsProcessed : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Timeline_IsProcessed));
        
        string IMigrationMetadata.Id
        {
            get { return "201409261518205_Timeline_IsProcessed"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
