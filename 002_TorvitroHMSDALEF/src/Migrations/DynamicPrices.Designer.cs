namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DynamicPrices : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DynamicPrices));

        string IMigrationMetadata.Id
        {
            get { return "201902181720208_Dynamic-Prices"; }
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
