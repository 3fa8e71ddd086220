namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class AutoTransfer_AddStandardPocketDestination : IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AutoTransfer_AddStandardPocketDestination));
        
        string IMigrationMetadata.Id
        {
            get { return "201410062246231_AutoTransfer_AddStandardPocketDestination"; }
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
