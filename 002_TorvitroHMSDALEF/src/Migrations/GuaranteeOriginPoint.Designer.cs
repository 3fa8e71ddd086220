namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class GuaranteeOriginPoint : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GuaranteeOriginPoint));

        string IMigrationMetadata.Id
        {
            get { return "201909060726499_Guarantee-OriginPoint"; }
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
