/*
 * Entity Framework 6 migration that gives dbo.Invoice an optional self-reference: a nullable long
 * BasedOnInvoiceId pointing at another invoice's Id. Up adds the column, then its index, then the
 * foreign key. Down undoes them in reverse so that no constraint or index still depends on the
 * column when it is dropped.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class InvoiceBasedOnInvoiceAdd : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            // Nullable so that existing rows, and invoices not based on another, need no value.
            AddColumn("dbo.Invoice", "BasedOnInvoiceId", c => c.Long());
            // Indexes the referencing column, as EF does for each foreign key column.
            CreateIndex("dbo.Invoice", "BasedOnInvoiceId");
            AddForeignKey("dbo.Invoice", "BasedOnInvoiceId", "dbo.Invoice", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Invoice", "BasedOnInvoiceId", "dbo.Invoice");
            DropIndex("dbo.Invoice", new[] { "BasedOnInvoiceId" });
            DropColumn("dbo.Invoice", "BasedOnInvoiceId");
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810041333543_Invoice-BasedOnInvoice-Add"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(InvoiceBasedOnInvoiceAdd));
    }
}
