namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class LayoutChangeAndPropertySettings : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(LayoutChangeAndPropertySettings));
        
        string IMigrationMetadata.Id
        {
            get { return "201407080855572_LayoutChangeAndPropertySettings"; }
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
