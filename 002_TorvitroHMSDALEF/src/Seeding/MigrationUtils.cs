using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Seeding
{
    /// <summary>
    /// Finds a dictionary record by code (or by system code for system records) among the rows
    /// already added to the context and those stored, and adds it when it is missing. A new record
    /// gets the next value of the shared sort counter; an existing one is returned unchanged.
    /// </summary>
    public static class MigrationUtils
    {
        /// <summary>Sort order given to the last record created; null starts the count afresh.</summary>
        public static float? LastSortOrder { get; set; }

        public static T EnsureRecordCreated<T>(DbSet<T> set, string code, string name) where T : DictionaryEntity, new()
        {
            return Find(set, r => r.Code == code) ?? Add(set, code, name, null, null);
        }

        public static T EnsureRecordCreated<T>(DbSet<T> set, string code, string name, Property p, Action<T> init = null) where T : PropertySpecificDictionary, new()
        {
            var record = Find(set, r => r.Code == code && r.PropertyId == p.Id);
            if (record == null)
            {
                record = Add(set, code, name, null, p);
                init?.Invoke(record);
            }
            return record;
        }

        public static T EnsureSystemRecordCreated<T>(DbSet<T> set, string code, string name, string systemCode) where T : DictionaryEntity, new()
        {
            return Find(set, r => r.SystemCode == systemCode) ?? Add(set, code, name, systemCode, null);
        }

        public static T EnsureSystemRecordCreated<T>(DbSet<T> set, string code, string name, string systemCode, Property p) where T : PropertySpecificDictionary, new()
        {
            return Find(set, r => r.SystemCode == systemCode && r.PropertyId == p.Id) ?? Add(set, code, name, systemCode, p);
        }

        /// <summary>Gives the property's system record its standard code again.</summary>
        public static void SystemRecordCodeChange<T>(DbSet<T> set, string code, string systemCode, Property p) where T : PropertySpecificDictionary
        {
            var record = Find(set, r => r.SystemCode == systemCode && r.PropertyId == p.Id);
            if (record != null)
            {
                record.Code = code;
            }
        }

        private static T Find<T>(DbSet<T> set, Expression<Func<T, bool>> match) where T : DictionaryEntity
        {
            return set.Local.FirstOrDefault(match.Compile()) ?? set.FirstOrDefault(match);
        }

        private static T Add<T>(DbSet<T> set, string code, string name, string systemCode, Property p) where T : DictionaryEntity, new()
        {
            LastSortOrder = (LastSortOrder ?? 0) + 1;
            var record = new T
            {
                Code = code,
                Name = name,
                SystemCode = systemCode,
                IsSystemRecord = systemCode != null,
                SortOrder = LastSortOrder.Value,
                CreatedDate = DateTime.Now,
                ModifiedDate = DateTime.Now
            };
            var propertySpecific = record as PropertySpecificDictionary;
            if (propertySpecific != null)
            {
                propertySpecific.PropertyId = p.Id;
                propertySpecific.Property = p;
            }
            set.Add(record);
            return record;
        }
    }
}
