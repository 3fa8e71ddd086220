// Stand-in for the Quirco framework (Quirco.Common): an identity map of the entities a card edits,
// so that equal entities reached through different paths become one shared instance.
using System;
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure
{
    public class ModelMap
    {
        private readonly List<object> _entities = new List<object>();

        /// <summary>
        /// The instance already held that equals <paramref name="entity"/>; otherwise the entity
        /// itself (or what <paramref name="register"/> makes of it), which is held from then on.
        /// Null stays null.
        /// </summary>
        public T ResolveReference<T>(T entity, Func<T, T> register = null) where T : class
        {
            if (entity == null)
                return null;
            foreach (var known in _entities)
            {
                var typed = known as T;
                if (typed != null && typed.Equals(entity))
                    return typed;
            }
            var held = register != null ? register(entity) : entity;
            _entities.Add(held);
            return held;
        }
    }
}
