namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class CleaningAssignmentStartedDate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningAssignmentStartedDate));

        string IMigrationMetadata.Id
        {
            get { return "201907181048511_CleaningAssignment-StartedDate"; }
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
