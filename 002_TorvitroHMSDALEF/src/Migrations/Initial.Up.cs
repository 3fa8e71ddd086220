namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;

    /// <summary>
    /// Of the product's first migration only the Down (Initial.Designer.cs) and the metadata
    /// (Initial.5.Designer.cs) are kept; the Up that created the tables is lost, and the column
    /// definitions cannot be read back from the Down. Databases that already have this migration
    /// never run it; a new database cannot be built from these migrations.
    /// </summary>
    public sealed partial class Initial
    {
        public override void Up()
        {
            throw new NotSupportedException("The migration that creates the initial schema (201403030701462_Initial) is not available; start from a database that already has it.");
        }
    }
}
