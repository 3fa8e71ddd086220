namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class QuotaItem_StayChargeType : IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(QuotaItem_StayChargeType));
        
        string IMigrationMetadata.Id
        {
            get { return "201410061447015_QuotaItem_StayChargeType"; }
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
