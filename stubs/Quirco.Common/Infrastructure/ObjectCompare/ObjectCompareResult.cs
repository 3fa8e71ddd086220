// Stand-in for the Quirco common library: the difference of one object (or property, or
// collection item) between two states, with the differences of its properties below it.
using System;
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure.ObjectCompare
{
    public class ObjectCompareResult
    {
        /// <summary>
        /// Null for the compared objects themselves.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Position in the collection, for a collection item.
        /// </summary>
        public int? Index { get; set; }

        /// <summary>
        /// Type of the compared value.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Declared type of the property.
        /// </summary>
        public Type PropertyType { get; set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }

        /// <summary>
        /// For a key property (RoomTypeId), the name of the entity it points to (RoomType).
        /// </summary>
        public string NavigationPropertyName { get; set; }

        public List<ObjectCompareResult> PropertiesCompareResults { get; set; }
    }
}
