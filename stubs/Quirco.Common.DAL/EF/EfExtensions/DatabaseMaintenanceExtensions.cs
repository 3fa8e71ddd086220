// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.EfExtensions): rebuilds the model's indexes and runs SQL script folders.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quirco.Common.DAL.EF.EfExtensions
{
    /// <summary>
    /// Works on SQL Server. The indexes are those the model declares (HasIndex, IndexAttribute):
    /// unique ones as unique constraints, the others as plain indexes, named as migrations name them.
    /// </summary>
    public static class DatabaseMaintenanceExtensions
    {
        private const string IndexAnnotation = "http://schemas.microsoft.com/ado/2013/11/edm/customannotation:Index";

        public static void DropUniqueConstraints(this DbContext context)
        {
            foreach (var index in GetIndexes(context).Where(i => i.IsUnique))
            {
                context.Database.ExecuteSqlCommand($"IF OBJECT_ID(N'{index.Schema}.{index.Name}', N'UQ') IS NOT NULL ALTER TABLE {index.Table} DROP CONSTRAINT [{index.Name}]");
            }
        }

        public static void DropIndexes(this DbContext context)
        {
            foreach (var index in GetIndexes(context).Where(i => !i.IsUnique))
            {
                context.Database.ExecuteSqlCommand($"IF EXISTS (SELECT 1 FROM sys.indexes WHERE name = N'{index.Name}' AND object_id = OBJECT_ID(N'{index.Table}')) DROP INDEX [{index.Name}] ON {index.Table}");
            }
        }

        public static void CreateUniqueConstraints(this DbContext context)
        {
            foreach (var index in GetIndexes(context).Where(i => i.IsUnique))
            {
                context.Database.ExecuteSqlCommand($"ALTER TABLE {index.Table} ADD CONSTRAINT [{index.Name}] UNIQUE ({index.Columns})");
            }
        }

        public static void CreateIndexes(this DbContext context)
        {
            foreach (var index in GetIndexes(context).Where(i => !i.IsUnique))
            {
                context.Database.ExecuteSqlCommand($"CREATE INDEX [{index.Name}] ON {index.Table} ({index.Columns})");
            }
        }

        /// <summary>
        /// Runs every *.sql file of the ';'-separated folders, in name order, batch by batch ("GO"
        /// lines separate batches). Missing folders are skipped. The scripts run on the context's
        /// connection; connectionString names the database they are meant for.
        /// </summary>
        public static void ExecuteScripts(this DbContext context, string folders, string connectionString)
        {
            foreach (var folder in folders.Split(';').Where(Directory.Exists))
            {
                foreach (var file in Directory.GetFiles(folder, "*.sql").OrderBy(f => f))
                {
                    foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => !string.IsNullOrWhiteSpace(b)))
                    {
                        context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, batch);
                    }
                }
            }
        }

        private static IEnumerable<ModelIndex> GetIndexes(DbContext context)
        {
            var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
            foreach (var set in workspace.GetItems<EntityContainer>(DataSpace.SSpace).SelectMany(c => c.EntitySets))
            {
                var columns = from property in set.ElementType.Properties
                              from annotation in property.MetadataProperties.Where(m => m.Name == IndexAnnotation)
                              from index in ((IndexAnnotation)annotation.Value).Indexes
                              select new { Index = index, Column = property.Name };
                foreach (var group in columns.GroupBy(c => c.Index.Name ?? "IX_" + c.Column))
                {
                    var ordered = group.OrderBy(c => c.Index.Order).Select(c => c.Column).ToList();
                    yield return new ModelIndex
                    {
                        Schema = set.Schema,
                        Table = $"[{set.Schema}].[{set.Table ?? set.Name}]",
                        Name = group.First().Index.Name ?? "IX_" + string.Join("_", ordered),
                        IsUnique = group.First().Index.IsUnique,
                        Columns = string.Join(", ", ordered.Select(c => $"[{c}]"))
                    };
                }
            }
        }

        private sealed class ModelIndex
        {
            public string Schema { get; set; }
            public string Table { get; set; }
            public string Name { get; set; }
            public bool IsUnique { get; set; }
            public string Columns { get; set; }
        }
    }
}
