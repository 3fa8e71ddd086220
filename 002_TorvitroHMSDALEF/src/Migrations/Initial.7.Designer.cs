using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        [System.Serializable]
        private sealed class ColumnDefinitions
        {
            internal dc<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>LongIntColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new dc<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.Long(nullable: false), 
            c.Int(nullable: false), 
            c.Int(), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
            
            internal dd<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>LongPairColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new dd<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.Long(nullable: false), 
            c.Long(nullable: false), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
            
            internal ai<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>CodedItemColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new ai<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.String(nullable: false, maxLength: 64), 
            c.String(nullable: false, maxLength: 8), 
            c.Long(nullable: false), 
            c.String(maxLength: 8), 
            c.DateTime(), 
            c.Boolean(nullable: false), 
            c.Single(nullable: false), 
            c.Boolean(nullable: false), 
            c.String(maxLength: 10), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
            
            internal de<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>StringValueColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new de<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.Long(nullable: false), 
            c.String(nullable: false), 
            c.String(), 
            c.String(), 
            c.String(), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
            
            internal df<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>DatedStringColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new df<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.Long(nullable: false), 
            c.String(), 
            c.String(), 
            c.DateTime(nullable: false), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
            
            internal dg<System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel,System.Data.Entity.Migrations.Model.ColumnModel>ParentedCodedItemColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
              return new dg<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Long(nullable: false, identity: true), 
            c.Long(), 
            c.String(nullable: false, maxLength: 64), 
            c.String(nullable: false, maxLength: 8), 
            c.Long(nullable: false), 
            c.String(maxLength: 8), 
            c.DateTime(), 
            c.Boolean(nullable: false), 
            c.Single(nullable: false), 
            c.Boolean(nullable: false), 
            c.String(maxLength: 10), 
            c.String(maxLength: 2000), 
            c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), 
            c.DateTime(nullable: false), 
            c.DateTime(nullable: false), 
            c.Long(), 
            c.Long());
            }
        }
    }
}
