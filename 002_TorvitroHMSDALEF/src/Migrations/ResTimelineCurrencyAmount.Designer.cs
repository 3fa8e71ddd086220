namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class ResTimelineCurrencyAmount : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ResTimelineCurrencyAmount));

        string IMigrationMetadata.Id
        {
            get { return "201504092314274_ResTimeline-Currency-Amount"; }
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
