/*
 * A one-way binding converter that takes a collection of custom field definitions and returns the
 * dictionary entries of one drop-down field. The converter parameter names the field by code, with
 * an optional criteria suffix. A missing parameter, a wrong value type, an unknown code or a
 * non-list field each raise an exception rather than returning an empty result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.CustomFields
{
	public class CustomDictionaryExtractorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The cast means a parameter that is not a string throws InvalidCastException before
			// this check is reached.
			if (string.IsNullOrEmpty((string) parameter))
				throw new ArgumentException("CustomDictionaryExtractorConverter: parameter is NULL");

			// "Status:AllActive" gives fieldCode "Status" and criteria "AllActive", while "Status"
			// alone gives only the code. Any third part, as in "a:b:c", is ignored.
			var parameterParts = ((string) parameter).Split(':');
			var criteria = string.Empty;
			string fieldCode;
			if (parameterParts.Length > 1)
			{
				fieldCode = parameterParts[0];
				criteria = parameterParts[1];
			}
			else
			{
				fieldCode = (string) parameter;
			}

			var customFields = value as IEnumerable<CustomFieldViewModel>;
			if (string.IsNullOrEmpty(fieldCode) || customFields == null)
				throw new ArgumentException($"CustomDictionaryExtractorConverter: parameter = {fieldCode}, value = {value}");
			// SingleOrDefault throws if two definitions share the same code.
			var field = customFields.SingleOrDefault(ff => ff.Code == fieldCode);

			if (field == null)
				throw new ArgumentException("Field with code".Loc() + " " + fieldCode + " " + "notFound".Loc());

			if (field.CustomFieldType != CustomFieldType.List)
				throw new InvalidOperationException($"{"Field with code".Loc()} {fieldCode} {"must be a drop down list".Loc()}: {field.CustomFieldType}");

			// Only the exact text "AllActive" selects the active subset; any other criteria
			// returns every entry.
			if (!string.IsNullOrEmpty(criteria) && criteria == "AllActive")
			{
				return field.AllActiveCustomValues;
			}

			return field.AllCustomValues;
		}

		/// <summary>
		/// The binding must be one-way, because converting back always throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
