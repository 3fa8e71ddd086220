namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using Torvitro.HMS.DAL.EF;
    using Torvitro.HMS.DAL.EF.Migrations;

    /// <summary>Класс для версии модели данных Entity Framework "201908070650576_Initial.cs"</summary>
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources =
            new ResourceManager(typeof(Initial));

        string IMigrationMetadata.Id
        {
            get { return "201908070650576_Initial"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return
                    Resources
                        .GetString(
                            "Target");
            }
        }
    }
}
