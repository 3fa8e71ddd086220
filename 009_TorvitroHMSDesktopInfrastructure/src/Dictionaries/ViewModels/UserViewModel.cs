/*
 * Wraps a security User for editing, exposing contact and name fields, an active flag, a password
 * kept in hashed form, and the user's permission overrides as a lazily built child collection.
 * Name setters also announce FullName and LastNameWithInitials because both are computed from the
 * three name parts, and DisplayName shows the initials form. GetGrantedPermissions merges explicit
 * grants with permissions from the user's active roles, dropping those an override revokes.
 * OnModelUpdated makes sure the UserPermissions list is never null, which the collection and the
 * permission queries depend on.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    using User = Quirco.Common.Entities.Security.User;

    public class UserViewModel : DictionarySimpleEntityViewModel<User>, IHasActiveFlag
    {
        /// <summary>
        /// Built on first access to UserPermissions and wrapping Model.UserPermissions directly.
        /// </summary>
        private NestedObservableCollection<UserPermission, UserPermissionViewModel> _userPermissions;

        #region Properties

        public string Email
        {
            get { return Model.Email; }

            set
            {
                // An empty string is turned into null, so "" and null count as the same value and
                // the model never holds an empty email.
                if (string.IsNullOrEmpty(value)) value = null;

                if (Model.Email == value)
                    return;

                Model.Email = value;
                OnPropertyChanged(() => Email);
            }
        }

        public string Login
        {
            get { return Model.Login; }

            set
            {
                if (Model.Login == value)
                    return;

                Model.Login = value;
                OnPropertyChanged(() => Login);
            }
        }

        public string Password
        {
            get { return Model.Password; }

            set
            {
                if (Model.Password == value) return;

                // The model receives a hash of the value with a fixed suffix appended, not the
                // value itself, so the getter returns the hashed form.
                Model.Password = CryptoHelper.GetHash(value + "ngenpms");
                OnPropertyChanged(() => Password);
            }
        }

        public string FirstName
        {
            get { return Model.FirstName; }

            set
            {
                if (Model.FirstName == value)
                    return;

                Model.FirstName = value;
                OnPropertyChanged(() => FirstName);

                OnPropertyChanged(() => FullName);
                OnPropertyChanged(() => LastNameWithInitials);
            }
        }

        public string MiddleName
        {
            get { return Model.MiddleName; }

            set
            {
                if (Model.MiddleName == value)
                    return;

                Model.MiddleName = value;
                OnPropertyChanged(() => MiddleName);
                OnPropertyChanged(() => FullName);
                OnPropertyChanged(() => LastNameWithInitials);
            }
        }

        public string LastName
        {
            get { return Model.LastName; }

            set
            {
                if (Model.LastName == value)
                    return;

                Model.LastName = value;
                OnPropertyChanged(() => LastName);
                OnPropertyChanged(() => FullName);
                OnPropertyChanged(() => LastNameWithInitials);
            }
        }

        public bool IsActive
        {
            get { return Model.IsActive; }
            set
            {
                if (Model.IsActive == value) return;

                Model.IsActive = value;
                OnPropertyChanged(() => IsActive);
            }
        }

        public string FullName
        {
            // Skips null or empty parts so no extra spaces appear; for example "Smith", "Anna" and
            // a null middle name give "Smith Anna".
            get { return string.Join(" ", new[] { LastName, FirstName, MiddleName }.Where(s => !string.IsNullOrEmpty(s))); }
        }

        public string LastNameWithInitials
        {
            get { return NamesFormatter.GetLastNameAndInitials(LastName, FirstName, MiddleName); }
        }

        public override string DisplayName
        {
            get { return LastNameWithInitials; }
        }

        public IEnumerable<PermissionViewModel> GrantedUserPermissions
        {
            get
            {
                // Inner-joins the permission dictionary with overrides that are Granted and not
                // scoped to any entity (no EntityType and no EntityId). A permission appears once
                // for each matching override row.
                return
                    Dictionaries.Permissions.Join(
                        Model.UserPermissions.Where(
                            up => up.PermissionStatus == PermissionStatus.Granted && string.IsNullOrEmpty(up.EntityType) &&
                                  !up.EntityId.HasValue),
                        p => p.Id,
                        rp => rp.PermissionId,
                        (p, rp) => p);
            }
        }

        public IEnumerable<PermissionViewModel> RevokedUserPermissions
        {
            get
            {
                // Same join as GrantedUserPermissions, but over overrides marked Revoked.
                return
                    Dictionaries.Permissions.Join(
                        Model.UserPermissions.Where(
                            up => up.PermissionStatus == PermissionStatus.Revoked &&
                                  string.IsNullOrEmpty(up.EntityType) && !up.EntityId.HasValue),
                        p => p.Id,
                        rp => rp.PermissionId,
                        (p, rp) => p);
            }
        }

        /// <summary>
        /// Starts from the ids of all Granted overrides, including entity-scoped ones, then adds
        /// each permission of the user's active roles unless it is already listed or revoked by an
        /// override. Example: overrides grant 1 and revoke 3, and a role holds 2 and 3, giving 1
        /// and 2. A revocation blocks only role permissions, never an explicit grant.
        /// </summary>
        public IEnumerable<long> GetGrantedPermissions()
        {
            var grantedPermissions =
                UserPermissions.Where(up => up.PermissionStatus == PermissionStatus.Granted).Select(up => up.PermissionId).ToList();

            foreach (var role in
                
                Context.Dictionaries.ActiveRoles.OfType<RoleViewModel>().Where(
                    r => Model.Roles != null 
                    && Model.Roles.Any(userRole => userRole.RoleId == r.Id)))
            {
                foreach (var permission in role.Permissions)
                {
                    if (!grantedPermissions.Contains(permission.Id)
                        && !UserPermissions.Any(
                            up =>
                            up.PermissionStatus == PermissionStatus.Revoked && up.PermissionId == permission.Id))
                    {
                        grantedPermissions.Add(permission.Id);
                    }
                }
            }
            return grantedPermissions;
        }

        #endregion

        #region Child view models

        /// <summary>
        /// Tracking is switched off on the attribute; the getter instead registers the collection
        /// with ChangesAndErrorsTracker itself when it first builds it.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public NestedObservableCollection<UserPermission, UserPermissionViewModel> UserPermissions
        {
            get
            {
                if (_userPermissions == null)
                {
                    // Items are wrapped with the dictionary registry, and new entries start as
                    // blank UserPermission objects.
                    _userPermissions = new NestedObservableCollection<UserPermission, UserPermissionViewModel>
                        (
                            Model.UserPermissions,
                            p => new UserPermissionViewModel(p, Dictionaries),
                            () => new UserPermission()
                        );

                    ChangesAndErrorsTracker.AddObjects(_userPermissions);
                }

                return _userPermissions;
            }
        }

        #endregion

        #region Service methods

        protected override void OnModelUpdated()
        {
            // Guarantees a list before the base runs, so the joins and the child collection never
            // see null.
            if (Model.UserPermissions == null)
            {
                Model.UserPermissions = new List<UserPermission>();
            }

            base.OnModelUpdated();
        }

        #endregion

        public UserViewModel(User model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
