namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AutotransferLimit : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AutotransferLimit));
        
        string IMigrationMetadata.Id
        {
            get { return "201802061323538_Autotransfer-Limit"; }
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
