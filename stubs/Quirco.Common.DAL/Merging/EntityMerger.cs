// Stand-in for the Quirco framework (Quirco.Common.DAL.Merging): merges detached graphs through the model's metadata.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Quirco.Common.DAL.Merging
{
    /// <summary>
    /// Every object of the graph is matched by its key: one with a stored key is loaded and gets the
    /// detached scalar values, one with a default key is added as new. References and collection
    /// items are merged the same way and linked to the tracked objects.
    /// </summary>
    public class EntityMerger : IEntityMerger
    {
        public T Merge<T>(DbContext context, T entity) where T : class
        {
            return (T)Merge(context, entity, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Merge(DbContext context, object detached, IDictionary<object, object> merged)
        {
            if (merged.TryGetValue(detached, out var known))
            {
                return known;
            }
            var entry = context.Entry(detached);
            if (entry.State != EntityState.Detached)
            {
                merged[detached] = detached;
                return detached;
            }

            var objectContext = ((IObjectContextAdapter)context).ObjectContext;
            var type = ObjectContext.GetObjectType(detached.GetType());
            var entityType = GetEntityType(objectContext, type);
            var keyValues = entityType.KeyMembers.Select(m => type.GetProperty(m.Name).GetValue(detached)).ToArray();
            var set = context.Set(type);
            var target = keyValues.All(IsDefault) ? null : set.Find(keyValues);
            if (target == null)
            {
                target = set.Create();
                set.Add(target);
            }
            merged[detached] = target;
            var targetEntry = context.Entry(target);
            targetEntry.CurrentValues.SetValues(detached);

            foreach (var navigation in entityType.NavigationProperties)
            {
                var value = type.GetProperty(navigation.Name).GetValue(detached);
                if (value == null)
                {
                    continue;
                }
                if (navigation.ToEndMember.RelationshipMultiplicity != RelationshipMultiplicity.Many)
                {
                    targetEntry.Reference(navigation.Name).CurrentValue = Merge(context, value, merged);
                    continue;
                }
                var collectionEntry = targetEntry.Collection(navigation.Name);
                if (collectionEntry.CurrentValue == null)
                {
                    var itemType = value.GetType().GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)).GetGenericArguments()[0];
                    collectionEntry.CurrentValue = Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                }
                var collection = collectionEntry.CurrentValue;
                var contains = collection.GetType().GetMethod("Contains");
                var add = collection.GetType().GetMethod("Add");
                foreach (var item in ((IEnumerable)value).Cast<object>().ToList())
                {
                    var mergedItem = Merge(context, item, merged);
                    if (!(bool)contains.Invoke(collection, new[] { mergedItem }))
                    {
                        add.Invoke(collection, new[] { mergedItem });
                    }
                }
            }
            return target;
        }

        private static EntityType GetEntityType(ObjectContext objectContext, Type type)
        {
            var workspace = objectContext.MetadataWorkspace;
            workspace.LoadFromAssembly(type.Assembly);
            return (EntityType)workspace.GetEdmSpaceType(workspace.GetItem<EntityType>(type.FullName, DataSpace.OSpace));
        }

        private static bool IsDefault(object value)
        {
            return value == null || (value.GetType().IsValueType && value.Equals(Activator.CreateInstance(value.GetType())));
        }
    }
}
