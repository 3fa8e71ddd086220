/*
 * Wraps a RolePermission entity for binding. Each setter writes through to the model and raises a
 * change notification only when the value actually differs.
 */
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Role
{
    public sealed class RolePermissionViewModel : ViewModel<RolePermission>
    {
        public RolePermissionViewModel(RolePermission model)
        {
            // The model must be set before any property is read, because every getter dereferences
            // Model.
            UpdateModel(model);
        }

        public string EntityType
        {
            get { return Model.EntityType; }
            set
            {
                if (Model.EntityType == value) return;
                Model.EntityType = value;
                OnPropertyChanged("EntityType");
            }
        }

        public long? EntityId
        {
            get { return Model.EntityId; }
            set
            {
                // On long?, two nulls compare equal, so setting null twice raises no notification.
                if (Model.EntityId == value) return;
                Model.EntityId = value;
                OnPropertyChanged("EntityId");
            }
        }

        public long PermissionId
        {
            get { return Model.PermissionId; }
            set
            {
                if (Model.PermissionId == value) return;
                Model.PermissionId = value;
                OnPropertyChanged("PermissionId");
            }
        }
    }
}
