namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class FolioBalances : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FolioBalances));

        string IMigrationMetadata.Id
        {
            get { return "201907251043369_Folio-Balances"; }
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
