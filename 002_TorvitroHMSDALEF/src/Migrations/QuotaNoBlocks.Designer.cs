namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class QuotaNoBlocks : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(QuotaNoBlocks));
        
        string IMigrationMetadata.Id
        {
            get { return "201802080705489_Quota-NoBlocks"; }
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
