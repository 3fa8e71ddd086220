using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class RevenueManagement_RevPar : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RevenueManagement_RevPar));
        
        string IMigrationMetadata.Id
        {
            get { return "202004281646008_RevenueManagement_RevPar"; }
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
