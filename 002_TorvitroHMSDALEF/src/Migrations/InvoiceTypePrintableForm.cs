/*
 * Lets each invoice type optionally reference a printable form through an indexed nullable key.
 * Down removes the constraint, the index and the column in that order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceTypePrintableForm : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing invoice types get null and the foreign key holds without
            // assigning any form.
            AddColumn("dict.InvoiceType", "PrintableFormId", c => c.Long());
            CreateIndex("dict.InvoiceType", "PrintableFormId");
            AddForeignKey("dict.InvoiceType", "PrintableFormId", "dict.PrintableForm", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dict.InvoiceType", "PrintableFormId", "dict.PrintableForm");
            DropIndex("dict.InvoiceType", new[] { "PrintableFormId" });
            DropColumn("dict.InvoiceType", "PrintableFormId");
        }
    }
}
