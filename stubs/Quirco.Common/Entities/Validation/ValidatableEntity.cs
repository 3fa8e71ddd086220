// Stand-in for the Quirco framework (Quirco.Common): base of requests and models that validate
// themselves through data annotations and IValidatableObject.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.EF;

namespace Quirco.Common.Entities.Validation
{
    [DataContract]
    public abstract class ValidatableEntity<T> : IEntity<T>, IDataErrorInfo
    {
        private List<ValidationResult> _validationResults = new List<ValidationResult>();

        [DataMember]
        public T Id { get; set; }

        /// <summary>Identifies the object while it is new and has no Id yet.</summary>
        [DataMember]
        public Guid? TempId { get; set; }

        public bool IsNew => EqualityComparer<T>.Default.Equals(Id, default(T));

        /// <summary>
        /// Runs the annotations and IValidatableObject.Validate; <paramref name="parameter"/> reaches
        /// the latter through ValidationContext.GetValidationParameter. Returns true when no rule failed.
        /// </summary>
        public bool Validate(object parameter = null, bool validateAllProperties = true)
        {
            var items = new Dictionary<object, object>();
            if (parameter != null)
                items[ValidationContextExtensions.ParameterKey] = parameter;
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(this, new ValidationContext(this, null, items), results, validateAllProperties);
            _validationResults = results;
            return results.Count == 0;
        }

        public string GetValidationErrorsSummary()
        {
            return string.Join(Environment.NewLine, (_validationResults ?? new List<ValidationResult>()).Select(r => r.ErrorMessage));
        }

        /// <summary>Adds <paramref name="message"/> for the members when <paramref name="condition"/> holds.</summary>
        protected void UpdateValidationError(Func<bool> condition, ICollection<ValidationResult> messages, string message, params string[] memberNames)
        {
            if (condition())
                messages.Add(new ValidationResult(message, memberNames));
        }

        string IDataErrorInfo.Error => GetValidationErrorsSummary();

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var messages = (_validationResults ?? new List<ValidationResult>())
                    .Where(r => r.MemberNames.Contains(columnName)).Select(r => r.ErrorMessage).ToList();
                return messages.Count == 0 ? null : string.Join(Environment.NewLine, messages);
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _validationResults = new List<ValidationResult>();
        }

        /// <summary>
        /// A shallow copy: the copy shares the lists and objects the original refers to.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
