namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class UserInfoPermissions : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UserInfoPermissions));

        string IMigrationMetadata.Id
        {
            get { return "201907241048542_UserInfo-Permissions"; }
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
