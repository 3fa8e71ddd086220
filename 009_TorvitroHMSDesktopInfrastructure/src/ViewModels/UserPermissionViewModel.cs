/*
 * Edits one user permission record. Each scalar setter returns early when the value is unchanged;
 * otherwise it writes to the model and raises a change notification under that property's name.
 * Permission is a view of PermissionId backed by the dictionaries.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    using System.Linq;

    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;

    using Quirco.Common.Entities.Security;

    public sealed class UserPermissionViewModel : DictionariesAwareViewModel<UserPermission>
    {
        public UserPermissionViewModel(UserPermission model, DictionaryRegistry registry) : base(registry)
        {
            UpdateModel(model);
        }

        public string EntityType
        {
            get { return Model.EntityType; }
            set
            {
                if (Model.EntityType == value)
                {
                    return;
                }

                Model.EntityType = value;
                OnPropertyChanged("EntityType");
            }
        }

        public long? EntityId
        {
            get { return Model.EntityId; }
            set
            {
                if (Model.EntityId == value)
                {
                    return;
                }

                Model.EntityId = value;
                OnPropertyChanged("EntityId");
            }
        }

        public long PermissionId
        {
            get { return Model.PermissionId; }
            set
            {
                if (Model.PermissionId == value)
                {
                    return;
                }

                Model.PermissionId = value;
                OnPropertyChanged("PermissionId");
            }
        }

        public PermissionViewModel Permission
        {
            // Looks up the dictionary entry by the stored id on every read. It returns null when
            // nothing matches, for example while the id is 0.
            get { return Dictionaries.Permissions.FirstOrDefault(p => p.Id == Model.PermissionId); }
            set
            {
                // Null always writes 0 and notifies, even when the id is already 0. A non-null
                // value writes value.Model.Id only when value.Id differs from the stored id.
                if (value == null || Model.PermissionId != value.Id)
                {
                    Model.PermissionId = value == null ? 0 : value.Model.Id;
                    // This setter and the PermissionId setter write the same field, but each
                    // raises only its own property name.
                    OnPropertyChanged("Permission");
                }
            }
        }
        
        public long UserId
        {
            get { return Model.UserId; }
            set
            {
                if (Model.UserId == value)
                {
                    return;
                }

                Model.UserId = value;
                OnPropertyChanged("UserId");
            }
        }

        public PermissionStatus PermissionStatus
        {
            get { return Model.PermissionStatus; }
            set
            {
                if (Model.PermissionStatus == value)
                {
                    return;
                }

                Model.PermissionStatus = value;
                OnPropertyChanged("PermissionStatus");
            }
        }
    }
}
