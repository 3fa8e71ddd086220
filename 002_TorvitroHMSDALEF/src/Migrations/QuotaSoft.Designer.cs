namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class QuotaSoft : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(QuotaSoft));
        
        string IMigrationMetadata.Id
        {
            get { return "201601302215044_Quota-Soft"; }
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
