namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class GuaranteeKind_Extend : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GuaranteeKind_Extend));
        
        string IMigrationMetadata.Id
        {
            get { return "201408211421036_GuaranteeKind_Extend"; }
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
