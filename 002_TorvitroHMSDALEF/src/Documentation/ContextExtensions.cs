using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Text.RegularExpressions;

namespace Torvitro.HMS.DAL.EF.Documentation
{
    public static class ContextExtensions
    {
        public static string GetTableName(this DbContext context, Type tableType)
        {
            // The lookup by name with a single DbContext parameter picks the generic
            // GetTableName<T>(DbContext) overload and closes it over tableType. The context
            // argument is ignored as a target because the method is static.
            string result = (string)typeof(ContextExtensions).GetMethod("GetTableName", new[] { typeof(DbContext) }).MakeGenericMethod(tableType).Invoke(context, new object[] { context });

            return result;
        }

        public static string GetTableName<T>(this DbContext context) where T : class
        {
            return ((IObjectContextAdapter)context).ObjectContext.GetTableName<T>();
        }

        /// <summary>
        /// Get the table name of an entity
        /// </summary>
        public static string GetTableName<T>(this System.Data.Entity.Core.Objects.ObjectContext context) where T : class
        {
            string sql = context.CreateObjectSet<T>().ToTraceString();
            // Reads the table from the generated SELECT. For example, "FROM [dict].[Room] AS
            // [Extent1]" yields "[dict].[Room]" with the brackets kept. The result is empty when
            // nothing matches.
            Regex regex = new Regex("FROM (?<table>.*) AS");
            Match match = regex.Match(sql);

            string table = match.Groups["table"].Value;
            return table;
        }
    }
}
