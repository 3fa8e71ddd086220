namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class RateVariantMatrixColumnApplicableGuestCountRange : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RateVariantMatrixColumnApplicableGuestCountRange));
        
        string IMigrationMetadata.Id
        {
            get { return "201410270744586_RateVariantMatrixColumn-ApplicableGuestCountRange"; }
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
