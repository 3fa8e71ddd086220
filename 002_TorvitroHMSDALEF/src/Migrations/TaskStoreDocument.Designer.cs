namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class TaskStoreDocument : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TaskStoreDocument));

        string IMigrationMetadata.Id
        {
            get { return "201906141436385_Task-StoreDocument"; }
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
