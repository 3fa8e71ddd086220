// Stand-in for the Quirco framework (Quirco.Common): reads the parameter given to ValidatableEntity.Validate.
using System.ComponentModel.DataAnnotations;

namespace Quirco.Common.Entities.Validation
{
    public static class ValidationContextExtensions
    {
        internal const string ParameterKey = "Quirco.ValidationParameter";

        public static T GetValidationParameter<T>(this ValidationContext validationContext)
        {
            object value;
            if (validationContext != null && validationContext.Items.TryGetValue(ParameterKey, out value) && value is T)
                return (T)value;
            return default(T);
        }
    }
}
