/*
 * Wraps a ServiceGroup entity for editing. Scalar fields become properties that raise change
 * notifications, and the folio pocket, transaction code, department and parent group ids are
 * resolved into view models through the Dictionaries lookups. The applicable folio types are
 * stored in the entity as a comma-separated string, and ApplicableFolioTypesArray converts that
 * string to and from a list of boxed integers for list-based editors.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ServiceGroupViewModel : PropertySpecificDictionaryViewModel<ServiceGroup>
    {
        public long? DefaultFolioPocketId {
            get { return Model.DefaultFolioPocketId; }
            set {
                if (Model.DefaultFolioPocketId == value) return;
                Model.DefaultFolioPocketId = value;
                OnPropertyChanged();
            }
        }

        public StandardFolioPocketViewModel DefaultFolioPocket {
            get { return Dictionaries.StandardFolioPocket.Get(Model.DefaultFolioPocketId); }
            set {
                // A pocket with the current id is ignored; null clears the id.
                if (value != null && Model.DefaultFolioPocketId == value.Id) return;
                Model.DefaultFolioPocketId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        public long? DefaultTransactionCodeId {
            get { return Model.DefaultTransactionCodeId; }
            set {
                if (Model.DefaultTransactionCodeId == value) return;
                Model.DefaultTransactionCodeId = value;
                OnPropertyChanged();
            }
        }

        public TransactionCodeViewModel DefaultTransactionCode {
            get { return Dictionaries.TransactionCode.Get(Model.DefaultTransactionCodeId); }
            set {
                if (value != null && Model.DefaultTransactionCodeId == value.Id) return;
                Model.DefaultTransactionCodeId = value?.Model.Id;
                OnPropertyChanged();
                // The id property is notified as well because both properties read
                // DefaultTransactionCodeId.
                OnPropertyChanged("DefaultTransactionCodeId");
            }
        }

        public bool AllowPostOnReservationTimelines {
            get { return Model.AllowPostOnReservationTimelines; }
            set {
                if (Model.AllowPostOnReservationTimelines == value) return;
                Model.AllowPostOnReservationTimelines = value;
                OnPropertyChanged();
            }
        }

        public DepartmentViewModel Department {
            get { return Dictionaries.Department.Get(Model.DepartmentId); }
            set {
                // Passing null clears DepartmentId; a department with the current id changes
                // nothing.
                if (value != null && Model.DepartmentId == value.Id) return;
                Model.DepartmentId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        public List<object> ApplicableFolioTypesArray {
            get {
                if (!string.IsNullOrEmpty(ApplicableFolioTypes))
                    return ApplicableFolioTypes.Split(',').Select(s => (int)System.Enum.Parse(typeof(FolioType), s)).Cast<object>().ToList();
                // An empty or null string gives a new empty list, so callers never receive null.
                return new List<object>();
            }
            set {
                // Each item's ToString is joined with commas, so [1, 3] is stored as "1,3", and
                // null clears the field. The write goes through ApplicableFolioTypes, so both
                // properties are notified.
                ApplicableFolioTypes = value == null ? null : string.Join(",", value.Select(v => v.ToString()));
                OnPropertyChanged();
            }
        }

        public string ApplicableFolioTypes {
            get { return Model.ApplicableFolioTypes; }
            set {
                // There is no equality check, so every assignment raises a notification.
                Model.ApplicableFolioTypes = value;
                OnPropertyChanged();
            }
        }

        public bool DontPost
        {
            get { return Model.DontPostTransaction; }
            set
            {
                // Maps to the entity's DontPostTransaction field and notifies on every assignment.
                Model.DontPostTransaction = value;
                OnPropertyChanged();
            }
        }

        public ServiceGroupViewModel ParentServiceGroup
        {
            // The parent is looked up in the same ServiceGroup dictionary, so groups form a tree
            // through ParentServiceGroupId.
            get { return Dictionaries.ServiceGroup.Get(Model.ParentServiceGroupId); }
            set
            {
                if (value != null && Model.ParentServiceGroupId == value.Id) return;
                Model.ParentServiceGroupId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        public ServiceGroupViewModel(ServiceGroup model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
