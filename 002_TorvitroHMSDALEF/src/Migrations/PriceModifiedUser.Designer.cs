namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class PriceModifiedUser : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PriceModifiedUser));

        string IMigrationMetadata.Id
        {
            get { return "201906130727345_PriceModifiedUser"; }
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
