namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class HMSDB20 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(HMSDB20));
        
        string IMigrationMetadata.Id
        {
            get { return "201812110334273_HMSDB2.0"; }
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
