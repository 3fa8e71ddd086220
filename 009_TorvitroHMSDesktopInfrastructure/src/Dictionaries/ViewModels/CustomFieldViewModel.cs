/*
 * Edits a custom field definition: its data type, the entity it is placed on, a validation kind,
 * layout and read-only flags, and its list of dictionary values. The placement decides which
 * validation kinds are offered. It is mapped to an entity type, and FieldDescriptorHelper supplies
 * that type's kinds. Changing the placement re-checks the stored kind against the new list. The
 * value lists are wrapped into CustomDictionaryValueViewModel objects on first read and then kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL.EF;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Property = Torvitro.HMS.Entities.Dictionaries.Property;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CustomFieldViewModel : PropertySpecificDictionaryViewModel<CustomField>
    {
        public CustomFieldType CustomFieldType
        {
            get { return Model.CustomFieldType; }
            set
            {
                if (Model.CustomFieldType == value) return;
                Model.CustomFieldType = value;
                OnPropertyChanged("CustomFieldType");
            }
        }
        
        public CustomFieldPlacement CustomFieldPlacement
        {
            get { return Model.CustomFieldPlacement; }
            set
            {
                if (Model.CustomFieldPlacement == value) return;

                Model.CustomFieldPlacement = value;

                // This check runs after the placement is written, so it tests the new placement's
                // kinds; moving from Guest to Company drops a kind that only guest fields offer.
                if (!string.IsNullOrEmpty(Model.ValidationKind) && ValidationKindsForType.All(vk => vk.Value != Model.ValidationKind)) // допустимые значения изменились
                {
                    Model.ValidationKind = null;
                    OnPropertyChanged("ValidationKind");
                }

                OnPropertyChanged("CustomFieldPlacement");
                // The offered list is derived from the placement, so bindings to it are told to
                // refresh along with the placement itself.
                OnPropertyChanged("ValidationKindsForType");
            }
        }


        public string ValidationKind
        {
            get { return Model.ValidationKind; }
            set
            {
                // This setter does not check the value against ValidationKindsForType; only a
                // placement change prunes an unsupported kind.
                if (Model.ValidationKind == value) return;
                Model.ValidationKind = value;
                OnPropertyChanged("ValidationKind");
            }
        }

        public string ValidationKindName
        {
            get
            {
                if (!string.IsNullOrEmpty(Model.ValidationKind))
                {
                    // Kinds are stored as dictionary values, and the matching key serves as the
                    // name, so the stored code is mapped back to its key here.
                    return ValidationKindsForType.Single(vk => vk.Value == Model.ValidationKind).Key;
                }
                return string.Empty;
            }
        }

        public int PerLine
        {
            get { return Model.PerLine; }
            set
            {
                if (Model.PerLine == value) return;
                Model.PerLine = value;
                OnPropertyChanged("PerLine");
            }
        }

        public bool IsReadonly
        {
            get { return Model.IsReadonly; }
            set
            {
                if (Model.IsReadonly == value) return;
                Model.IsReadonly = value;
                OnPropertyChanged("IsReadonly");
            }
        }

        public bool IsVisible
        {
            get
            {
                // Visible only while the field is active and has no deletion date.
                return Model.IsActive && !Model.DeletedDate.HasValue;
            }
        }

        public Dictionary<string, string> ValidationKindsForType
        {
            get
            {
                // Each placement maps to the entity type whose kinds apply; a placement outside
                // these cases yields null.
                switch (CustomFieldPlacement)
                {
                    case CustomFieldPlacement.Booking:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(BookingModel));
                    case CustomFieldPlacement.Company:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(CompanyProfile));
                    case CustomFieldPlacement.Group:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(GroupBooking));
                    case CustomFieldPlacement.Guest:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(GuestProfile));
                    case CustomFieldPlacement.ReservationGuest:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(ReservationGuest));
                    case CustomFieldPlacement.SecurityProfile:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(UserProfile));
                    case CustomFieldPlacement.Property:
                        return FieldDescriptorHelper.GetValidationKindsForType(typeof(Property));
                    default:
                        return null;
                }  
            }
        }

        List<CustomDictionaryValueViewModel> _allCustomValues;
        public List<CustomDictionaryValueViewModel> AllCustomValues
        {
            get
            {
                // Wraps every stored value, active or not, a single time; the same list is
                // returned on later reads.
                return _allCustomValues ??
                       (_allCustomValues = Model.CustomValues.Select(cv => new CustomDictionaryValueViewModel(cv)).ToList());
            }
        }

        List<CustomDictionaryValueViewModel> _allActiveCustomValues;
        public List<CustomDictionaryValueViewModel> AllActiveCustomValues
        {
            get
            {
                // Same as AllCustomValues but filtered to active values; it is also built once and
                // cached separately.
                return _allActiveCustomValues ??
                       (_allActiveCustomValues = Model.CustomValues.Where(cv => cv.IsActive).Select(cv => new CustomDictionaryValueViewModel(cv)).ToList());
            }
        }


        public CustomFieldViewModel(CustomField model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
