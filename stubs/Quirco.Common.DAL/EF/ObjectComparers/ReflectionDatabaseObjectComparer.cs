// Stand-in for the Quirco data library: compares two states of a stored entity property by
// property (collections item by item, entity references by their key).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.ObjectCompare;

namespace Quirco.Common.DAL.EF.ObjectComparers
{
    public class ReflectionDatabaseObjectComparer
    {
        public ObjectCompareResult CompareObjects(object before, object after)
        {
            return Compare(null, null, (before ?? after)?.GetType() ?? typeof(object), before, after, new HashSet<object>());
        }

        private ObjectCompareResult Compare(string propertyName, int? index, Type declaredType, object before, object after, HashSet<object> visited)
        {
            var type = (after ?? before)?.GetType() ?? declaredType;
            var result = new ObjectCompareResult
            {
                PropertyName = propertyName,
                Index = index,
                Type = type,
                PropertyType = declaredType,
                OldValue = before,
                NewValue = after
            };
            if (IsScalar(type) || !visited.Add(before ?? after))
                return result;

            result.PropertiesCompareResults = new List<ObjectCompareResult>();
            if (before is IEnumerable || after is IEnumerable)
            {
                var oldItems = (before as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                var newItems = (after as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                var itemType = declaredType.IsGenericType ? declaredType.GetGenericArguments()[0] : typeof(object);
                // Items are paired by key when they are entities, by position otherwise.
                var i = 0;
                foreach (var oldItem in oldItems)
                {
                    var newItem = oldItem is IEntity<long> entity
                        ? newItems.OfType<IEntity<long>>().FirstOrDefault(n => n.Id == entity.Id && !entity.IsNew)
                        : newItems.ElementAtOrDefault(i);
                    result.PropertiesCompareResults.Add(Compare(propertyName, i, itemType, oldItem, newItem, visited));
                    i++;
                }
                foreach (var newItem in newItems.Where(n => !result.PropertiesCompareResults.Any(r => ReferenceEquals(r.NewValue, n))))
                    result.PropertiesCompareResults.Add(Compare(propertyName, i++, itemType, null, newItem, visited));
                return result;
            }

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || !property.CanRead || property.IsDefined(typeof(NotMappedAttribute), true))
                    continue;
                var child = Compare(property.Name, null, property.PropertyType,
                    before == null ? null : property.GetValue(before), after == null ? null : property.GetValue(after), visited);
                if (property.Name.EndsWith("Id") && property.Name.Length > 2 && IsScalar(property.PropertyType))
                {
                    var navigationName = property.Name.Substring(0, property.Name.Length - 2);
                    var navigation = type.GetProperty(navigationName);
                    if (navigation != null && !IsScalar(navigation.PropertyType))
                        child.NavigationPropertyName = navigation.PropertyType.Name;
                }
                result.PropertiesCompareResults.Add(child);
            }
            return result;
        }

        /// <summary>
        /// The kinds of change of every compared value, counting those below it.
        /// </summary>
        public Dictionary<ObjectCompareResult, ObjectInfo> PrepareObjectInfoDictionary(ObjectCompareResult root)
        {
            var infos = new Dictionary<ObjectCompareResult, ObjectInfo>();
            Fill(root, infos);
            return infos;
        }

        private static ObjectInfo Fill(ObjectCompareResult result, Dictionary<ObjectCompareResult, ObjectInfo> infos)
        {
            var info = new ObjectInfo();
            if (result.OldValue == null && result.NewValue != null)
                info.HasAdded = true;
            else if (result.OldValue != null && result.NewValue == null)
                info.HasRemoved = true;
            else if (result.PropertiesCompareResults == null && !Equals(result.OldValue, result.NewValue))
                info.HasChanged = true;
            else
                info.HasUnchanged = true;
            if (result.PropertiesCompareResults != null)
            {
                foreach (var child in result.PropertiesCompareResults.Select(c => Fill(c, infos)))
                {
                    info.HasAdded |= child.HasAdded;
                    info.HasRemoved |= child.HasRemoved;
                    info.HasChanged |= child.HasChanged;
                    info.HasUnchanged |= child.HasUnchanged;
                }
            }
            infos[result] = info;
            return info;
        }

        private static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]);
        }
    }
}
