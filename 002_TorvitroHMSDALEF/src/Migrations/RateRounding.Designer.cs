namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class RateRounding : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RateRounding));

        string IMigrationMetadata.Id
        {
            get { return "201907051013069_Rate-Rounding"; }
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
