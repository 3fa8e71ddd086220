namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CleaningAssignmentAssignedUserRequired : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningAssignmentAssignedUserRequired));
        
        string IMigrationMetadata.Id
        {
            get { return "201606061246088_CleaningAssignment-AssignedUserRequired"; }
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
