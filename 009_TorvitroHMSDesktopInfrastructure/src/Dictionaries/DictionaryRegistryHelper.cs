/*
 * Helpers that turn enums into key and display-text lists for dictionary pickers, plus a source
 * that fetches guest registration responsible persons once. Display text comes from a member's
 * DescriptionAttribute when one is present, or else from the member name. That text is then
 * localized through SimpleLocalizer using the enum's own assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public class GuestRegistrationResponsiblePersonSource
    {
        private List<UserProfile> _responsiblePersons;
        private readonly IInfrastructureServiceAsync _infrastructureServiceAsync;

        public GuestRegistrationResponsiblePersonSource(IInfrastructureServiceAsync infrastructureServiceAsync)
        {
            _infrastructureServiceAsync = infrastructureServiceAsync;
        }

        /// <summary>
        /// The first call fetches from the service and caches the list. Later calls return the same
        /// list, unless the service returned null, in which case it is fetched again.
        /// </summary>
        public List<UserProfile> GetResponsiblePersons() => _responsiblePersons ?? (_responsiblePersons = _infrastructureServiceAsync.GetGuestRegistrationResponsiblePersons());
    }
    
    public static class DictionaryRegistryHelper
    {
        /// <summary>
        /// Возвращает список ключей, представляющих собой значения перечисления enumType, и их строковых значений
        /// </summary>
        public static List<DictionaryEnumItem<T, string>> GetEnumValuePairs<T>() where T : struct
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType is not enum");
            }

            List<DictionaryEnumItem<T, string>> res = new List<DictionaryEnumItem<T, string>>();
            // Items follow Enum.GetValues order. For a member Paid marked [Description("Payment
            // received")], the key is Paid and the text is the localized "Payment received".
            foreach (var v in Enum.GetValues(enumType))
            {
                var descr = enumType.GetField(v.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), true);
                string vDescr = v.ToString();
                if (descr.Length > 0)
                {
                    var dsc = descr[0] as DescriptionAttribute;
                    if (dsc != null)
                    {
                        vDescr = dsc.Description;
                    }
                }

                // Unboxing with (int) requires an int-backed enum, and any other underlying type
                // throws an InvalidCastException.
                res.Add(new DictionaryEnumItem<T, string>((T)v, SimpleLocalizer.Instance.GetLocalizedValue(vDescr, enumType.Assembly), (int)v));
            }  
              
            return res;
        }

        /// <summary>
        /// Same pairs as GetEnumValuePairs, but keyed by the integer value and optionally limited
        /// to the values in includeValues.
        /// </summary>
        public static List<DictionaryEnumItem<int, string>> GetEnumIntPairs<T>(T[] includeValues = null) where T : struct
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType is not enum");
            }

            List<DictionaryEnumItem<int, string>> res = new List<DictionaryEnumItem<int, string>>();
            foreach (var v in Enum.GetValues(enumType))
            {
                var descr = enumType.GetField(v.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), true);
                string vDescr = v.ToString();
                if (descr.Length > 0)
                {
                    var dsc = descr[0] as DescriptionAttribute;
                    if (dsc != null)
                    {
                        vDescr = dsc.Description;
                    }
                }

                res.Add(new DictionaryEnumItem<int, string>((int)v, SimpleLocalizer.Instance.GetLocalizedValue(vDescr, enumType.Assembly)));
            }

            if (includeValues != null)
            {
                // Each int key is converted back to the enum with Enum.ToObject so that it can be
                // compared with the requested values. A null includeValues keeps every value,
                // while an empty array returns an empty list.
                return res.Where(vp => includeValues.Any(v => v.Equals(Enum.ToObject(enumType, vp.Key)))).ToList();
            }

            return res;
        }

        /// <summary>
        /// Finds the entity type whose Name equals T's full type name, and returns null when none
        /// matches.
        /// </summary>
        public static EntityTypeViewModel GetEntityTypeForEntity<T>(this DictionaryViewModel<EntityTypeViewModel, EntityType> dic)
        {
            return dic.FirstOrDefault(e => e.Name == typeof(T).FullName);
        }
    }
}
