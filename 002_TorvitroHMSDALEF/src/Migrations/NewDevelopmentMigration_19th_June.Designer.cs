namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class NewDevelopmentMigration_19th_June : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewDevelopmentMigration_19th_June));
        
        string IMigrationMetadata.Id
        {
            get { return "201906191041175_NewDevelopmentMigration_19th_June"; }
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
