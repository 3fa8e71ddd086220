// Stand-in for the Quirco framework (Quirco.Common): a string or collection that must hold
// something; null fails too.
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class NotEmptyAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var text = value as string;
            if (text != null)
                return text.Length > 0;
            var items = value as IEnumerable;
            return items != null && items.GetEnumerator().MoveNext();
        }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(SimpleLocalizerMixin.Loc(ErrorMessageString), name);
        }
    }
}
