namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class TimelineIsProcessed_Init : IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(TimelineIsProcessed_Init));
        
        string IMigrationMetadata.Id
        {
            get { return "201409290704132_TimelineIsProcessed_Init"; }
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
