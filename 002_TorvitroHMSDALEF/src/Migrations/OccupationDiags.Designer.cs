namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class OccupationDiags : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(OccupationDiags));

        string IMigrationMetadata.Id
        {
            get { return "201909031615386_Occupation-Diags"; }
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
