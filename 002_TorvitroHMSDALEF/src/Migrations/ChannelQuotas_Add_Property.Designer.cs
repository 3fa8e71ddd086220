namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class ChannelQuotas_Add_Property : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChannelQuotas_Add_Property));
        
        string IMigrationMetadata.Id
        {
            get { return "201408011440090_ChannelQuotas_Add_Property"; }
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
