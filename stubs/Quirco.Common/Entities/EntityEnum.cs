// Stand-in for the Quirco framework (Quirco.Common): an enumeration whose values are objects with a
// stored code (entities keep the code string). A value type derives from EntityEnum<itself> and
// declares its values as public static readonly fields; the value list is read from those fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Quirco.Common.Workflow;

namespace Quirco.Common.Entities
{
    [DataContract]
    public abstract class EntityEnum<T> : IWorkflowStatus, IEquatable<EntityEnum<T>>
        where T : EntityEnum<T>
    {
        private static List<T> _values;

        protected EntityEnum()
        {
        }

        protected EntityEnum(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>1-based position among <see cref="AllValues"/>; 0 for a value that is not declared there.</summary>
        public int Id
        {
            get
            {
                var index = AllValues.ToList().IndexOf((T)this);
                return index + 1;
            }
        }

        [DataMember]
        public string Code { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        public virtual string DisplayName => Name;

        /// <summary>Every value declared on <typeparamref name="T"/>, in declaration order.</summary>
        public static ICollection<T> AllValues
        {
            get
            {
                return _values ?? (_values = typeof(T)
                    .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .Where(f => f.FieldType == typeof(T))
                    .Select(f => (T)f.GetValue(null))
                    .Where(v => v != null)
                    .ToList());
            }
        }

        /// <summary>
        /// The value with the given code; null for a null or empty code. An unknown code throws.
        /// </summary>
        public static T Parse(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;
            var value = AllValues.FirstOrDefault(v => v.Code == code);
            if (value == null)
                throw new ArgumentException(string.Format("'{0}' is not a code of {1}", code, typeof(T).Name), nameof(code));
            return value;
        }

        IWorkflowStatus IWorkflowStatus.Parse(string code)
        {
            return Parse(code);
        }

        public static implicit operator string(EntityEnum<T> value)
        {
            return value?.Code;
        }

        public bool Equals(EntityEnum<T> other)
        {
            return !ReferenceEquals(other, null) && Code == other.Code;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EntityEnum<T>);
        }

        public override int GetHashCode()
        {
            return Code != null ? Code.GetHashCode() : 0;
        }

        public static bool operator ==(EntityEnum<T> left, EntityEnum<T> right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(EntityEnum<T> left, EntityEnum<T> right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return DisplayName ?? Code;
        }
    }
}
