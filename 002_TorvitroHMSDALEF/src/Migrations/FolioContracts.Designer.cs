namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FolioContracts : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FolioContracts));
        
        string IMigrationMetadata.Id
        {
            get { return "201802081807212_Folio-Contracts"; }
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
