namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class RateAllowDayUse : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RateAllowDayUse));
        
        string IMigrationMetadata.Id
        {
            get { return "201606071412142_RateAllowDayUse"; }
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
