#pragma warning disable 1591

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class VisaKind : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VisaKind));
        
        string IMigrationMetadata.Id
        {
            get { return "201502121317045_VisaKind"; }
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
