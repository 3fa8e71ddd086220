#pragma warning disable 1591

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class AllowPostOnReservationTimelines : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AllowPostOnReservationTimelines));
        
        string IMigrationMetadata.Id
        {
            get { return "201502261658521_ServiceGroup_AddAllowPostOnReservationTimelines"; }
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
