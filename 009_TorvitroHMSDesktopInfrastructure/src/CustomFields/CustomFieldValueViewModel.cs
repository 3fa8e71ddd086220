/*
 * Binds one stored custom field value to the UI. Its definition and the selected list entry are
 * resolved through the dictionary registry by the ids kept on the model. Typed setters write to
 * the model and raise change notifications only on a real change. The list of offered entries is
 * computed lazily and cached.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using System.Linq;


namespace Torvitro.HMS.Desktop.Infrastructure.CustomFields
{
	public sealed class CustomFieldValueViewModel : DictionariesAwareViewModel<CustomFieldValue>
	{
		/// <summary>
		/// Filled on the first read of AllActiveCustomValues and reused on later reads.
		/// </summary>
		List<CustomDictionaryValueViewModel> _allActiveCustomValues;

		public CustomFieldValueViewModel(CustomFieldValue model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
		{
			UpdateModel(model);
		}

		public string StringValue
		{
			get { return Model.StringValue; }
			set
			{
				if (Model.StringValue != value)
				{
					Model.StringValue = value;
					OnPropertyChanged("StringValue");
					// HasValidURI is derived from StringValue, so hyperlink fields also notify for
					// it.
					if (CustomField.CustomFieldType == CustomFieldType.Hyperlink)
					{
						OnPropertyChanged("HasValidURI");
					}
				}
			}
		}

		public string CodeValue
		{
			get { return Model.CodeValue; }
			set
			{
				if (Model.CodeValue != value)
				{
					Model.CodeValue = value;
					OnPropertyChanged("CodeValue");
				}
			}
		}

		public bool BoolValue
		{
			get { return Model.BoolValue; }
			set
			{
				if (Model.BoolValue != value)
				{
					Model.BoolValue = value;
					OnPropertyChanged("BoolValue");
				}
			}
		}

		public DateTime? DateTimeValue
		{
			get { return Model.DateTimeValue; }
			set
			{
				if (Model.DateTimeValue != value)
				{
					Model.DateTimeValue = value;
					OnPropertyChanged("DateTimeValue");
				}
			}
		}

		public decimal? NumberValue
		{
			get { return Model.NumberValue; }
			set
			{
				if (Model.NumberValue != value)
				{
					Model.NumberValue = value;
					OnPropertyChanged("NumberValue");
				}
			}
		}

		public object GetValueBasedOnFieldType(bool codeForListValue = false)
		{
			// Returns null when the definition id cannot be resolved. Otherwise it delegates to
			// the model, passing the definition and the selected entry models.
			if (CustomField == null) return null;
			return Model.GetValueBasedOnFieldType(CustomField?.Model, CustomDictionaryValue?.Model, codeForListValue);
		}

		[UiAspect]
		public CustomFieldViewModel CustomField
		{
			// Looked up on every read from the registry by CustomFieldId rather than stored.
			get { return Dictionaries.CustomField.Get(Model.CustomFieldId); }
			set
			{
				// Null stores id 0 and always raises the notification; a non-null value raises it
				// only when the id changes.
				var newId = value?.Model.Id ?? 0;
				if (value == null || Model.CustomFieldId != value.Id)
				{
					Model.CustomFieldId = newId;
					OnPropertyChanged("CustomField");
				}
			}
		}

		[UiAspect]
		public CustomDictionaryValueViewModel CustomDictionaryValue
		{
			get { return CustomField.AllCustomValues.SingleOrDefault(v => v.Id == Model.CustomDictionaryValueId); }
			set
			{
				// Null stores a null entry id. Both the selection and the offered list are then
				// announced as changed.
				var newId = value?.Model.Id;
				if (value == null || Model.CustomDictionaryValueId != value.Id)
				{
					Model.CustomDictionaryValueId = newId;
					OnPropertyChanged("CustomDictionaryValue");
					OnPropertyChanged("AllActiveCustomValues");
				}
			}
		}

		[UiAspect]
		public List<CustomDictionaryValueViewModel> AllActiveCustomValues
		{
			get
			{
				// The list keeps active entries plus the currently selected one even if it is
				// inactive, so an existing value still shows. For entries 1 (active) and 2
				// (inactive): a selected id of 2 gives {1, 2}, and a selected id of 1 gives {1}.
				return _allActiveCustomValues ?? (_allActiveCustomValues = CustomField.AllCustomValues
						.Where(v => v.Id == Model.CustomDictionaryValueId || v.IsActive)
						.ToList()
					);
			}
		}

		public float SortOrder
		{
			// The sort position comes from the field definition, not from the value.
			get { return CustomField.SortOrder; }
		}

		public bool HasValidURI
		{
			get
			{
				Uri uriTest;
				// Only absolute URIs pass, so text without a scheme reports false.
				return Uri.TryCreate(StringValue, UriKind.Absolute, out uriTest);
			}
		}
	}
}
