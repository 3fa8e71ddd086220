/*
 * Wraps one field descriptor for the field-obligatoriness list. Only ValidationKind is editable,
 * and its value at construction is kept so the list can tell which rows changed.
 * ValidationKindName maps the stored kind back to its readable label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Shared;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Miscellaneous
{
	public sealed class FieldDescriptorDtoViewModel : ViewModel<FieldDescriptorDto>
	{
		private readonly string _originalValidationKind;

		public FieldDescriptorDtoViewModel(FieldDescriptorDto model)
		{
			UpdateModel(model);

			// Captured once, after UpdateModel; later edits to ValidationKind do not change it.
			_originalValidationKind = model.ValidationKind;
		}

		public string OriginalValidationKind
		{
			get
			{
				return _originalValidationKind;
			}
		}

		public string FieldName
		{
			get
			{
				return Model.FieldName;
			}
		}

		public string ValidationKind
		{
			get
			{
				return Model.ValidationKind;
			}
			set
			{
				if (Model.ValidationKind == value)
					return;

				Model.ValidationKind = value;
				OnPropertyChanged("ValidationKind");
			}
		}

		public string DisplayName
		{
			get
			{
				return Model.DisplayName;
			}
		}

		/// <summary>
		/// Key - Human readable value (i.e. - Is recommended), Value - The string that represent attribute name (i.e. - RequiredIfRecommended).
		/// </summary>
		public Dictionary<string, string> ValidationKindsForType
		{
            get
            {
                return Model.ValidationKindsForType;
            }
		}

		public string ValidationKindName
		{
			get
			{
				if (!string.IsNullOrEmpty(Model.ValidationKind))
				{
					// Reverse lookup by value: given {"Is recommended": "RequiredIfRecommended"}
					// and the kind "RequiredIfRecommended", it returns "Is recommended". Single
					// throws if no entry, or more than one entry, carries that value.
					return ValidationKindsForType.Single(vk => vk.Value == Model.ValidationKind).Key;
				}

				return string.Empty;
			}
		}
	}
}
