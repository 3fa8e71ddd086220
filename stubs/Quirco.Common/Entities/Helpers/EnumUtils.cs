// Stand-in for the Quirco common library: display text of enum members, and back.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Entities.Helpers
{
    public static class EnumUtils
    {
        /// <summary>
        /// The member's [Description] (the localization key), localized; the member name when it
        /// has none.
        /// </summary>
        public static string GetEnumFieldDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>(false)?.Description;
            return description != null ? description.Loc() : value.ToString();
        }

        /// <summary>
        /// The member whose display text (see GetEnumFieldDescription) is the given text; the
        /// default value when none is.
        /// </summary>
        public static T GetValueFromDescription<T>(this string description) where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().FirstOrDefault(v => ((Enum)(object)v).GetEnumFieldDescription() == description);
        }
    }
}
