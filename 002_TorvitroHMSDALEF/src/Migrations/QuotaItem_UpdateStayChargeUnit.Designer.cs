namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class QuotaItem_UpdateStayChargeUnit : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(QuotaItem_UpdateStayChargeUnit));

        string IMigrationMetadata.Id
        {
            get { return "201411111928082_QuotaItem_UpdateStayChargeUnit"; }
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
