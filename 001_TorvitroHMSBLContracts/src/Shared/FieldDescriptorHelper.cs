/*
 * Builds field descriptors by reflecting over the properties that carry
 * ManagedRequirementFieldAttribute, and recurses into nested and collection element types. Each
 * leaf's FieldName is the key prefix, then the chain of nested type names, then the property name.
 * Its ValidationKind comes from the matching KeyValueStorage entry, and its display name joins the
 * localized names with dots. A second method maps ManagedRequirementFieldCondition attributes to a
 * name-to-code dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.Entities;
using Quirco.Common.EF;
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Infrastructure;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts.Shared
{
	public class FieldDescriptorHelper
	{
		/// <summary>
		/// Prefix for settings keys. GenerateFieldDescriptors puts whatever keyPrefix it receives
		/// at the start of every FieldName.
		/// </summary>
		public const string KeyPrefix = "FieldObligatoriness.Settings.";

		/// <summary>
		/// Inherited attributes count. A type without them gives an empty dictionary, and two
		/// attributes with the same Name make Add throw ArgumentException.
		/// </summary>
		public static Dictionary<string, string> GetValidationKindsForType(Type typeToValidate)
		{
			var result = new Dictionary<string, string>();
			var customAttributes = typeToValidate.GetCustomAttributes(typeof(ManagedRequirementFieldCondition), true);
			if (customAttributes.Length > 0)
			{
				foreach (var customAttribute in customAttributes)
				{
					var typeAttribute = customAttribute as ManagedRequirementFieldCondition;
					if (typeAttribute != null)
					{
						result.Add(typeAttribute.Name, typeAttribute.Code);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// A null type yields null. Both parent prefixes are null at the top call, and the
		/// recursive calls fill them in.
		/// </summary>
		public static List<FieldDescriptorDto> GenerateFieldDescriptors(string keyPrefix, Type validatableType, List<KeyValueStorage> keyValueCollection, string parentTypePrefix = null, string parentDisplayNamePrefix = null)
		{
			if (validatableType == null)
				return null;

			var validatableDisplayName = string.Empty;
			// Only the first DisplayName attribute is used. Without one, the type adds an empty
			// segment, giving display names like ".Email".
			var typeDisplayNameAttributes = validatableType.GetCustomAttributes(typeof(DisplayNameAttribute), true);
			if (typeDisplayNameAttributes.Length > 0)
			{
				var typeDisplayNameAttribute = typeDisplayNameAttributes[0] as DisplayNameAttribute;
				if (typeDisplayNameAttribute != null)
				{
					validatableDisplayName = SimpleLocalizerMixin.Loc(typeDisplayNameAttribute.DisplayName);
				}
			}

			var fieldDescriptorList = new List<FieldDescriptorDto>();

			foreach (var propertyInfo in validatableType.GetProperties()
							.Where(p => Attribute.IsDefined(p, typeof(ManagedRequirementFieldAttribute), true)))
			{
				// Leaf case. Take keyPrefix K, no parents, a type whose localized name is "Guest"
				// and a property Email with no DisplayName: FieldName becomes K+"Email" and
				// DisplayName becomes "Guest.Email".
				if (propertyInfo.PropertyType.IsTypePrimitive())
				{
					var displayName = string.Empty;
					var propertyDisplayNameAttributes = propertyInfo.GetCustomAttributes(typeof(DisplayNameAttribute), true);
					if (propertyDisplayNameAttributes.Length > 0)
					{
						var dispaplayNameAttribute = propertyDisplayNameAttributes[0] as DisplayNameAttribute;
						if (dispaplayNameAttribute != null)
						{
							displayName = SimpleLocalizerMixin.Loc(dispaplayNameAttribute.DisplayName);
						}
					}
					if (string.IsNullOrEmpty(displayName))
					{
						displayName = propertyInfo.Name;
					}
					displayName = (string.IsNullOrEmpty(parentDisplayNamePrefix) ? string.Empty : parentDisplayNamePrefix + ".") + validatableDisplayName + "." + displayName;
					var fieldName = keyPrefix + (string.IsNullOrEmpty(parentTypePrefix) ? string.Empty : parentTypePrefix + ".") + propertyInfo.Name;
					// The first storage entry with exactly this key is used. With no match,
					// ValidationKind is an empty string rather than null.
					var kv = keyValueCollection.FirstOrDefault(kv1 => kv1.Key == fieldName);
					fieldDescriptorList.Add(new FieldDescriptorDto
					{
						FieldName = fieldName,
						DisplayName = displayName,
						ValidationKind = kv == null ? string.Empty : kv.Value
					});
				}
				else
				{
					string nextParentDisplayNamePrefix = (string.IsNullOrEmpty(parentDisplayNamePrefix) ? string.Empty : parentDisplayNamePrefix + ".") + validatableDisplayName;

					// Если это Enumerable
					var propType = propertyInfo.PropertyType;
					if (typeof(IEnumerable).IsAssignableFrom(propertyInfo.PropertyType))
					{
						// берем его внутренний тип
						propType = propertyInfo.PropertyType.GetEnumerableType();

						// если свойство помечено как атрибут " по меньшей мере один не null", то берем Enumerable как простой тип
						var atLeastOneIsNotNull = false;
						var customAttributes = propertyInfo.GetCustomAttributes(typeof(ManagedRequirementFieldAttribute), true);
						if (customAttributes.Length > 0)
						{
							var attribute = customAttributes[0] as ManagedRequirementFieldAttribute;
							if (attribute != null)
							{
								atLeastOneIsNotNull = attribute.AtLeastOneIsNotNull;
							}
						}
						// A flagged collection becomes one descriptor keyed by the property name.
						// Its display name comes from the element type's DisplayName, read without
						// inheritance and with no fallback, so the name may end in an empty
						// segment.
						if (atLeastOneIsNotNull)
						{
							var displayName = string.Empty;
							var propTypeDisplayNameAttributes = propType.GetCustomAttributes(typeof(DisplayNameAttribute), false);
							if (propTypeDisplayNameAttributes.Length > 0)
							{
								var propTypeDisplayNameAttribute = propTypeDisplayNameAttributes[0] as DisplayNameAttribute;
								if (propTypeDisplayNameAttribute != null)
								{
									displayName = SimpleLocalizerMixin.Loc(propTypeDisplayNameAttribute.DisplayName);
								}
							}
							var fieldName = keyPrefix + (string.IsNullOrEmpty(parentTypePrefix) ? string.Empty : parentTypePrefix + ".") + propertyInfo.Name;
							var kv = keyValueCollection.FirstOrDefault(kv1 => kv1.Key == fieldName);
							fieldDescriptorList.Add(new FieldDescriptorDto
							{
								FieldName = fieldName,
								DisplayName = nextParentDisplayNamePrefix + "." + displayName,
								ValidationKind = kv == null ? string.Empty : kv.Value
							});
							continue;
						}
					}
					// The key chain adds the nested type's name, not the property name. A nested
					// Address holding City gives K+"Address.City" and the display name
					// "Guest.<Address name>.City", so two properties of the same type produce the
					// same keys.
					fieldDescriptorList.AddRange(GenerateFieldDescriptors(keyPrefix, propType, keyValueCollection, (string.IsNullOrEmpty(parentTypePrefix) ? string.Empty : parentTypePrefix + ".") + propType.Name, nextParentDisplayNamePrefix)); 
				}
			}
			return fieldDescriptorList;
		}
	}
}
