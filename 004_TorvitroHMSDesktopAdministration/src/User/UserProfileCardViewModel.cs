/*
 * Backs the edit card for one user profile. It wraps a UserProfile and its nested User, and
 * exposes profile fields, the department, roles, properties, custom field values and two
 * permission selections: general permissions and per-report view rights. Each selection is built
 * lazily on first read. It starts from the permissions of the held roles, adds the user's own
 * Grant entries and then drops the user's Deny entries. Later edits to a selection run through add
 * and remove callbacks, which write Grant or Deny entries into UserViewModel.UserPermissions or
 * change Roles. Saving sends the single model through the security admin service and shows a
 * success notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.AdministrationModule.Role;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
    /// <summary>
    /// Card view model for one UserProfile. Roles, tags, credentials and user-level permissions
    /// live on the profile's User, so many members reach them through Model.User or UserViewModel
    /// rather than the profile itself.
    /// </summary>
    public sealed class UserProfileCardViewModel
        : EntityCardViewModel<UserProfile>, IHasIcon, IHasCustomFieldValueCollection
    {
        /// <summary>
        /// Kept next to the base class's copy so that UserViewModel and the save notification use
        /// the same context the constructor passed to the base.
        /// </summary>
        private readonly ViewModelContext _context;
        private readonly ISecurityAdminServiceAsync _securityAdminService;
        /// <summary>
        /// Permission tree built once from Dictionaries.Permissions on first read; later changes to
        /// that dictionary are not reflected while this card lives.
        /// </summary>
        private List<ITreeNode> _allPermissionNodes;
        private NamedCommand _cmdChangePassword;

        private ObservableCollectionEx<PropertyViewModel> _properties;

        /// <summary>
        /// The collection fields below stay null until their getters first run, then are cached for
        /// the card's lifetime.
        /// </summary>
        private NestedObservableCollection<UserRole, UserRoleViewModel> _roles;
        private ObservableCollectionEx<object> _selectedPermissionNodes;
        private ObservableCollectionEx<RoleViewModel> _selectedRoleNodes;
        private UserViewModel _userViewModel;
        private ObservableCollectionEx<object> _selectedReportPermissionNodes;
        private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;

        public UserProfileCardViewModel(UserProfile model,
                                        ISecurityAdminServiceAsync securityAdminService,
                                        ViewModelContext context,
                                        bool loadModelOnActivation = false)
            : base(context, loadModelOnActivation)
        {
            _securityAdminService = securityAdminService;
            _context = context;
            // Model.User must be non-null before UpdateModel, because UserViewModel, Roles and
            // EntityWithTags all dereference it.
            if (model.User == null)
                model.User = new Quirco.Common.Entities.Security.User();
            UpdateModel(model);
        }

        /// <summary>
        /// Tags are attached to the User entity, not to the profile that wraps it.
        /// </summary>
        public override IHasTagsEntity EntityWithTags => Model.User;

        /// <summary>
        /// Created on first access around whatever Model.User is at that moment, then reused.
        /// </summary>
        [ChildViewModel]
        public UserViewModel UserViewModel
            => _userViewModel ?? (_userViewModel = new UserViewModel(Model.User, _context));

        public DateTime? BirthDate
        {
            get { return Model.BirthDate; }
            // Raises the change notification on every assignment, even when the date is unchanged.
            set
            {
                Model.BirthDate = value;
                OnPropertyChanged("BirthDate");
            }
        }

        public string PhoneNumber
        {
            get { return Model.PhoneNumber; }
            set
            {
                // Normalising "" to null makes an empty box and a missing number compare equal.
                // For example, stored null with incoming "" becomes null == null, so the setter
                // returns without raising a change.
                if (string.IsNullOrEmpty(value))
                    value = null;
                if (Model.PhoneNumber == value)
                    return;
                Model.PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        public string TaxIdentificationNumber
        {
            get { return Model.TaxIdentificationNumber; }
            set
            {
                Model.TaxIdentificationNumber = value;
                OnPropertyChanged("TaxIdentificationNumber");
            }
        }

        public override string DisplayName
        {
            get
            {
                // Fallback order: full name, then login, then a localized placeholder for a user
                // that has neither yet.
                if (!string.IsNullOrEmpty(UserViewModel.FullName))
                    return UserViewModel.FullName;
                if (!string.IsNullOrEmpty(UserViewModel.Login))
                    return UserViewModel.Login;
                return "New user".Loc();
            }
        }

        public long DepartmentId
        {
            get { return Model.DepartmentId; }
            // Equal values return early, so no notification fires for a no-op assignment.
            set
            {
                if (Model.DepartmentId == value)
                    return;
                Model.DepartmentId = value;
                OnPropertyChanged("DepartmentId");
            }
        }

        public DepartmentViewModel Department
        {
            // Looks the department up by id on each read; nothing is cached here.
            get { return Dictionaries.Department.Get(Model.DepartmentId); }
            set
            {
                // Clearing the department (value null) always proceeds and stores id 0. A non-null
                // value with the same id is ignored.
                if (value != null && Model.DepartmentId == value.Id)
                    return;
                // Only "Department" is raised here, even though DepartmentId changes too.
                Model.DepartmentId = value == null ? 0 : value.Model.Id;
                OnPropertyChanged("Department");
            }
        }

        [LocalizedDisplayName("Отдел")]
        public string DepartmentName
        {
            get
            {
                // SingleOrDefault throws if two dictionary departments share the id. When nothing
                // matches, such as id 0 after clearing, the localized "not specified" text is
                // shown.
                var v = Dictionaries.Department.SingleOrDefault(d => d.Id == DepartmentId);
                return v != null ? v.Name : "The department is not specified".Loc();
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollectionEx<RoleViewModel> SelectedRoleNodes
        {
            get
            {
                if (_selectedRoleNodes == null)
                {
                    // RoleAddAction and RoleRemoveAction are the collection's callbacks. The
                    // seeding loop below runs before FinishInitialization.
                    _selectedRoleNodes = new ObservableCollectionEx<RoleViewModel>(RoleAddAction, RoleRemoveAction);
                    foreach (var userRole in Roles)
                    {
                        // A held role that is missing from the dictionary or has been
                        // soft-deleted is skipped.
                        var role = Dictionaries.Role.SingleOrDefault(r => r.Id == userRole.RoleId && !r.DeletedDate.HasValue);
                        if (role != null)
                            _selectedRoleNodes.Add(role);
                    }

                    _selectedRoleNodes.FinishInitialization();
                }

                return _selectedRoleNodes;
            }
        }

        /// <summary>
        /// Online state is inferred only from whether connection info is present on the model.
        /// </summary>
        public bool IsOnline => Model.ConnectionInfo != null;

        public DateTime? ConnectionDate => Model.ConnectionInfo?.ConnectionDate;

        public string ConnectionSource => Model.ConnectionInfo?.ConnectionSource;

        /// <summary>
        /// Wraps the Model.User.Roles list itself, so adding or removing view models here edits the
        /// model's list. The second lambda supplies the blank UserRole for new items.
        /// OnModelUpdated guarantees the list is non-null.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<UserRole, UserRoleViewModel> Roles
            =>
                _roles
                ?? (_roles =
                    new NestedObservableCollection<UserRole, UserRoleViewModel>(Model.User.Roles,
                                                                                r =>
                                                                                new UserRoleViewModel(r, Dictionaries),
                                                                                () => new UserRole()));

        [ChildViewModel]
        public ObservableCollectionEx<PropertyViewModel> Properties
        {
            get
            {
                if (_properties == null)
                {
                    // PropertyAddAction and PropertyRemoveAction are the callbacks; seeding from
                    // Model.Properties happens before FinishInitialization.
                    _properties = new ObservableCollectionEx<PropertyViewModel>(PropertyAddAction, PropertyRemoveAction);
                    foreach (var property in Model.Properties)
                    {
                        // Each stored PropertyId must match exactly one dictionary property,
                        // otherwise Single throws.
                        var p = Dictionaries.Property.Single(pr => pr.Id == property.PropertyId);
                        _properties.Add(p);
                    }

                    _properties.FinishInitialization();
                }

                return _properties;
            }
        }

        public List<ITreeNode> AllPermissionNodes
            => _allPermissionNodes ?? (_allPermissionNodes = PermissionGroupViewModel.ConvertPermissionsToTree(Dictionaries.Permissions));

        /// <summary>
        /// Report view rights in effect for the user. The first loop takes rights granted by the
        /// held roles, the second adds the user's own Grant entries, and the third removes the
        /// user's Deny entries, so Deny wins. Example: a role grants report 5, the user has Deny on
        /// 5 and Grant on 7; the result holds 7 but not 5.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollectionEx<object> SelectedReportPermissionNodes
        {
            get
            {
                if (_selectedReportPermissionNodes == null)
                {
                    _selectedReportPermissionNodes = new ObservableCollectionEx<object>(ReportPermissionAddAction, ReportPermissionRemoveAction);
                    foreach (var userRoleViewModel in Roles)
                    {
                        var role = Dictionaries.Role.Single(r => r.Id == userRoleViewModel.RoleId);
                        if (role != null)
                        {
                            // Only role permissions of the ReportCanView kind that are scoped to a
                            // specific Report entity (non-null EntityId) count as report rights.
                            foreach (var roleNode in
                                role.RolePermissions.Where(
                                    p =>
                                    p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id &&
                                    p.EntityType == typeof(Report).FullName && p.EntityId != null))
                            {
                                var reportNode =
                                    Dictionaries.Report.FirstOrDefault(r => r.Id == roleNode.EntityId);
                                // The Contains check keeps a report from appearing twice when
                                // several roles, or a role and a user entry, grant it.
                                if (reportNode != null && !_selectedReportPermissionNodes.Contains(reportNode))
                                    _selectedReportPermissionNodes.Add(reportNode);
                            }
                        }
                    }

                    foreach (
                        var permissionViewModel in
                        UserViewModel.UserPermissions.Where(
                            p =>
                            p.PermissionStatus == PermissionStatus.Grant && p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id &&
                            p.EntityType == typeof(Report).FullName && p.EntityId != null))
                    {
                        var reportNode = Dictionaries.Report.FirstOrDefault(r => r.Id == permissionViewModel.EntityId);
                        if (reportNode != null && !_selectedReportPermissionNodes.Contains(reportNode))
                            _selectedReportPermissionNodes.Add(reportNode);
                    }
                    // This Deny pass must run after both grant passes; run earlier, a later grant
                    // would re-add a report the user is explicitly denied.
                    foreach (var permissionViewModel in UserViewModel.UserPermissions.Where(p => p.PermissionStatus == PermissionStatus.Deny && p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && p.EntityType == typeof(Report).FullName && p.EntityId != null))
                    {
                        var reportNode = Dictionaries.Report.FirstOrDefault(r => r.Id == permissionViewModel.EntityId);
                        if (reportNode != null && _selectedReportPermissionNodes.Contains(reportNode))
                            _selectedReportPermissionNodes.Remove(reportNode);
                    }
                    _selectedReportPermissionNodes.FinishInitialization();
                }

                return _selectedReportPermissionNodes;
            }
        }

        /// <summary>
        /// Runs when a report is unselected. If a Deny entry already exists for that report,
        /// nothing is written. The change notification is raised in every case, including a
        /// non-report object.
        /// </summary>
        private void ReportPermissionRemoveAction(object obj)
        {
            var reportVm = obj as ReportViewModel;
            if (reportVm != null && !UserViewModel.UserPermissions.Any(up => up.EntityType == typeof(Report).FullName && up.EntityId == reportVm.Id && up.PermissionStatus == PermissionStatus.Deny && up.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id))
                RemoveReportPermission(reportVm);
            SelectedReportPermissionNodes.NotifyCollectionChanged();
        }

        /// <summary>
        /// Updates the user's ReportCanView entry for the report. An existing Grant is flipped to
        /// Deny. An existing Deny is left unchanged. If there is no entry, a new Deny entry scoped
        /// to the report is added. Unselecting a report that only a role granted therefore stores
        /// an explicit user-level Deny that overrides the role.
        /// </summary>
        private void RemoveReportPermission(ReportViewModel reportVm)
        {
            var userReportPermission = UserViewModel.UserPermissions.FirstOrDefault(p => p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && p.EntityType == typeof(Report).FullName && p.EntityId == reportVm.Id);
            if (userReportPermission != null)
            {
                if (userReportPermission.PermissionStatus == PermissionStatus.Grant)
                {
                    userReportPermission.PermissionStatus = PermissionStatus.Deny;
                    return;
                }
            }
            else
            {
                var removePermission = UserViewModel.UserPermissions.AddNewItem();
                removePermission.PermissionId = TorvitroPermission.Reporting_Module_ReportCanView.Id;
                removePermission.PermissionStatus = PermissionStatus.Deny;
                removePermission.EntityId = reportVm.Id;
                removePermission.EntityType = typeof(Report).FullName;
            }
        }

        /// <summary>
        /// Mirror of the remove callback: writes a Grant unless one already exists for the report,
        /// then always notifies.
        /// </summary>
        private void ReportPermissionAddAction(object obj)
        {
            var reportVm = obj as ReportViewModel;
            if (reportVm != null && !UserViewModel.UserPermissions.Any(up => up.PermissionStatus == PermissionStatus.Grant && up.EntityType == typeof(Report).FullName && up.EntityId == reportVm.Id && up.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id))
                AddReportPermission(reportVm);
            SelectedReportPermissionNodes.NotifyCollectionChanged();
        }

        /// <summary>
        /// An existing Deny entry is flipped to Grant, an existing Grant is left alone, and a
        /// missing entry becomes a new Grant scoped to the report.
        /// </summary>
        private void AddReportPermission(ReportViewModel reportVm)
        {
            var userReportPermission = UserViewModel.UserPermissions.FirstOrDefault(p => p.EntityType == typeof(Report).FullName && p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && p.EntityId == reportVm.Id);
            if (userReportPermission != null)
            {
                if (userReportPermission.PermissionStatus == PermissionStatus.Deny)
                {
                    userReportPermission.PermissionStatus = PermissionStatus.Grant;
                    return;
                }
            }
            else
            {
                var permissionViewModel = UserViewModel.UserPermissions.AddNewItem();
                permissionViewModel.PermissionId = TorvitroPermission.Reporting_Module_ReportCanView.Id;
                permissionViewModel.PermissionStatus = PermissionStatus.Grant;
                permissionViewModel.EntityType = typeof(Report).FullName;
                permissionViewModel.EntityId = reportVm.Id;
            }
        }


        /// <summary>
        /// General permissions in effect for the user, built the same way as the report selection.
        /// Role permissions come first, then GrantedUserPermissions are added, then
        /// RevokedUserPermissions are removed. The removal runs last, so a user-level revocation
        /// hides a permission even when a held role includes it.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollectionEx<object> SelectedPermissionNodes
        {
            get
            {
                if (_selectedPermissionNodes == null)
                {
                    _selectedPermissionNodes = new ObservableCollectionEx<object>(PermissionAddAction,
                                                                                  PermissionRemoveAction);
                    foreach (var userRoleViewModel in Roles)
                    {
                        var role = Dictionaries.Role.Single(r => r.Id == userRoleViewModel.RoleId);
                        if (role != null)
                        {
                            // The Where is evaluated lazily while items are added, so a permission
                            // shared by several roles, or listed twice in one role, is added only
                            // once.
                            foreach (var roleNode in role.Permissions.Where(permissionViewModel => !_selectedPermissionNodes.Contains(permissionViewModel)))
                            {
                                _selectedPermissionNodes.Add(roleNode);
                            }
                        }
                    }
                    foreach (var userPermission in UserViewModel.GrantedUserPermissions.Where(userPermission => !_selectedPermissionNodes.Contains(userPermission)))
                    {
                        _selectedPermissionNodes.Add(userPermission);
                    }
                    foreach (var userPermission in UserViewModel.RevokedUserPermissions.Where(userPermission => _selectedPermissionNodes.Contains(userPermission)))
                    {
                        _selectedPermissionNodes.Remove(userPermission);
                    }
                    _selectedPermissionNodes.FinishInitialization();
                }


                return _selectedPermissionNodes;
            }
        }

        /// <summary>
        /// Only unscoped entries count here: an empty EntityType and a null EntityId. This keeps
        /// general permissions apart from report-scoped entries that share a PermissionId.
        /// </summary>
        private void PermissionRemoveAction(object obj)
        {
            var permissionVm = obj as PermissionViewModel;
            if (permissionVm != null)
                if (!UserViewModel.UserPermissions.Any(up => up.PermissionId == permissionVm.Id && up.PermissionStatus == PermissionStatus.Deny && string.IsNullOrEmpty(up.EntityType) && up.EntityId == null))
                    RemovePermission(permissionVm);
            SelectedPermissionNodes.NotifyCollectionChanged();
        }

        /// <summary>
        /// Adds a Grant only when no unscoped Grant exists yet; the collection is notified whether
        /// or not anything was written.
        /// </summary>
        private void PermissionAddAction(object obj)
        {
            var permissionVm = obj as PermissionViewModel;
            if (permissionVm != null)
                if (!UserViewModel.UserPermissions.Any(up => up.PermissionId == permissionVm.Id && up.PermissionStatus == PermissionStatus.Grant && string.IsNullOrEmpty(up.EntityType) && up.EntityId == null))
                    AddPermission(permissionVm);
            SelectedPermissionNodes.NotifyCollectionChanged();
        }

        /// <summary>
        /// Same flip logic as the report variant, for unscoped entries. Grant becomes Deny, an
        /// existing Deny is kept, and a missing entry becomes a new Deny. The new entry is linked
        /// through its Permission property rather than by setting PermissionId.
        /// </summary>
        private void RemovePermission(PermissionViewModel permissionViewModel)
        {
            var userPermission =
                UserViewModel.UserPermissions.FirstOrDefault(
                    p => p.PermissionId == permissionViewModel.Id && string.IsNullOrEmpty(p.EntityType) && p.EntityId == null);

            var isGrantedByRoles = SelectedRoleNodes.SelectMany(r => r.Permissions).Any(p => p.Id == permissionViewModel.Id);

            if (userPermission != null)
            {
                if (userPermission.PermissionStatus == PermissionStatus.Grant)
                {
                    userPermission.PermissionStatus = PermissionStatus.Deny;

                    return;
                }
            }
            else
            {
                var permission = UserViewModel.UserPermissions.AddNewItem();
                permission.PermissionStatus = PermissionStatus.Deny;
                permission.Permission = permissionViewModel;
            }
        }

        /// <summary>
        /// Unscoped counterpart of AddReportPermission: Deny becomes Grant, Grant is kept, and a
        /// missing entry becomes a new Grant linked via Permission.
        /// </summary>
        private void AddPermission(PermissionViewModel permissionViewModel)
        {
            var userPermission = UserViewModel.UserPermissions.FirstOrDefault(p => p.PermissionId == permissionViewModel.Id && string.IsNullOrEmpty(p.EntityType) && p.EntityId == null);
            var isGrantedByRoles = SelectedRoleNodes.SelectMany(r => r.Permissions).Any(p => p.Id == permissionViewModel.Id);
            if (userPermission != null)
            {
                if (userPermission.PermissionStatus == PermissionStatus.Deny)
                {
                    userPermission.PermissionStatus = PermissionStatus.Grant;
                    return;
                }
            }
            else
            {
                var permission = UserViewModel.UserPermissions.AddNewItem();
                permission.PermissionStatus = PermissionStatus.Grant;
                permission.Permission = permissionViewModel;
            }
        }

        /// <summary>
        /// Semicolon-separated role names; RoleAddAction and RoleRemoveAction raise its change
        /// notification because it is computed from Roles.
        /// </summary>
        public string RolesString => string.Join("; ", Roles.Select(r => r.RoleName));

        public NamedCommand CmdChangePassword
        {
            get
            {
                // Built on first access and reused; its kind is set to Task.
                return _cmdChangePassword
                       ?? (_cmdChangePassword =
                           new NamedCommand("Change a password".Loc(), new Prism.Commands.DelegateCommand(CmdChangePasswordExecute)).WithKind(CommandKind.Task));
            }
        }

        private void CmdChangePasswordExecute()
        {
            var vm = new ChangePasswordDialogViewModel();
            Context.ModalDialogService.ShowDialog(vm);
            // The new password is copied only when the dialog result is exactly true; a cancelled
            // dialog or a null result leaves the password untouched.
            if (vm.Result == true)
                UserViewModel.Password = vm.Password.Password;
        }

        public string Icon => "\xF007";

        #region Implementation of ViewModel

        /// <summary>
        /// Adds UserViewModel to the base error containers so validation errors on the nested user
        /// count for this card; Union also drops a duplicate if the base already lists it.
        /// </summary>
        protected override IEnumerable<INotifyDataErrorInfo> GetErrorContainers()
        {
            var c = base.GetErrorContainers().Union(new[] {UserViewModel});

            return c;
        }

        protected override Quirco.Common.Infrastructure.Operations.Operation<UserProfile> GetSaveOperation(
            NotificationContainer container = null)
        {
            // The Task is constructed but not started here. When it runs, it sends the profile as
            // a one-item list and returns the first saved profile, or null if the service returns
            // none.
            return new Quirco.Common.Infrastructure.Operations.Operation<UserProfile>("Saving the user".Loc(),
                                                                                      new System.Threading.Tasks.Task<UserProfile>
                                                                                      (() =>
                                                                                          {
                                                                                              var profile = new List<UserProfile>
                                                                                                  {Model};
                                                                                              var c = _securityAdminService.SaveProfiles(profile);
                                                                                              return c.FirstOrDefault();
                                                                                          }));
        }

        /// <summary>
        /// The base handling runs first, then a localized success notification is shown through the
        /// shared context.
        /// </summary>
        protected override void OnModelSaved(UserProfile model)
        {
            base.OnModelSaved(model);
            _context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Success, "Saved!".Loc(),
                                               "The user has been saved successfully".Loc());
        }

        #endregion

        #region Properties

        /// <summary>
        /// A removed property is marked IsDeleted rather than taken out of Model.Properties, so the
        /// entry stays in the model with the flag set. SingleOrDefault throws if the same
        /// PropertyId appears twice.
        /// </summary>
        private void PropertyRemoveAction(PropertyViewModel obj)
        {
            var property = Model.Properties.SingleOrDefault(p => p.PropertyId == obj.Id);
            if (property != null)
                property.IsDeleted = true;
        }

        /// <summary>
        /// Appends a new profile property entry carrying only the selected PropertyId.
        /// </summary>
        private void PropertyAddAction(PropertyViewModel obj)
        {
            var property =
                new UserProfileProperty
                    {
                        PropertyId = obj.Id
                    };
            Model.Properties.Add(property);
        }

        #endregion

        #region Roles

        /// <summary>
        /// Unselecting a role removes its UserRole. Each of the role's permissions and report
        /// rights is then dropped from the selections, except where another held role or a user
        /// Grant still provides it. Example: roles A and B both include permission P, so removing A
        /// keeps P selected because B still grants it. Each pass is bracketed by MuteEvents and
        /// UnmuteEvents and followed by one NotifyCollectionChanged.
        /// </summary>
        private void RoleRemoveAction(RoleViewModel obj)
        {
            var userRole = Roles.SingleOrDefault(r => r.RoleId == obj.Id);
            
            if (userRole != null)
                Roles.Remove(userRole);
            SelectedPermissionNodes.MuteEvents();
            foreach (var objPermission in obj.Permissions)
            {
                if (SelectedPermissionNodes.Contains(objPermission) && !IsPermissionGrantedByOtherRoleOrUserPermission(obj, objPermission))
                    SelectedPermissionNodes.Remove(objPermission);
            }
            SelectedPermissionNodes.UnmuteEvents();
            SelectedPermissionNodes.NotifyCollectionChanged();

            SelectedReportPermissionNodes.MuteEvents();
            foreach (var rolePermission in obj.ReportPermissions)
            {
                // SingleOrDefault resolves the role's report entry to the dictionary report; a
                // report missing from the dictionary is skipped.
                var report = Dictionaries.Report.SingleOrDefault(r => r.Id == rolePermission.EntityId);
                if (report != null && SelectedReportPermissionNodes.Contains(report) && !IsReportPermissionGrantedByOtherRoleOrUserPermission(obj, report))
                    SelectedReportPermissionNodes.Remove(report);
            }
            SelectedReportPermissionNodes.UnmuteEvents();
            SelectedReportPermissionNodes.NotifyCollectionChanged();
            OnPropertyChanged("RolesString");
        }

        /// <summary>
        /// True if any other held role has a ReportCanView permission scoped to this report, or if
        /// the user has a Grant entry for it. The role being removed is excluded by its id.
        /// </summary>
        private bool IsReportPermissionGrantedByOtherRoleOrUserPermission(RoleViewModel roleViewModel, ReportViewModel reportViewModel)
        {
            var grantedByOtherRole =
                Roles.Where(r => r.RoleId != roleViewModel.Id)
                     .Select(r => Dictionaries.Role.Single(dr => dr.Id == r.RoleId))
                     .SelectMany(r => r.ReportPermissions)
                     .Any(
                         p =>
                         p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && p.EntityId == reportViewModel.Id &&
                         p.EntityType == typeof(Report).FullName);
            if (!grantedByOtherRole)
                grantedByOtherRole = UserViewModel.UserPermissions.Any(up => up.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && up.PermissionStatus == PermissionStatus.Grant && up.EntityType == typeof(Report).FullName && up.EntityId == reportViewModel.Id);
            return grantedByOtherRole;
        }

        /// <summary>
        /// Checks the other held roles' permissions by id first. The user-level fallback matches
        /// any Grant entry with the same PermissionId, without looking at EntityType or EntityId.
        /// </summary>
        private bool IsPermissionGrantedByOtherRoleOrUserPermission(RoleViewModel roleViewModel, PermissionViewModel permissionViewModel)
        {
            var grantedByOtherRole =
                Roles.Where(r => r.RoleId != roleViewModel.Id)
                     .Select(r => Dictionaries.Role.Single(dr => dr.Id == r.RoleId))
                     .SelectMany(r => r.Permissions)
                     .Any(p => p.Id == permissionViewModel.Id);
            if (!grantedByOtherRole)
                grantedByOtherRole = UserViewModel.UserPermissions.Any(up => up.PermissionId == permissionViewModel.Id && up.PermissionStatus == PermissionStatus.Grant);
            return grantedByOtherRole;
        }

        /// <summary>
        /// Selecting a role appends a new UserRole with that RoleId and selects all of the role's
        /// permissions and report rights. For each permission, an existing unscoped user-level Deny
        /// is flipped to Grant, so adding a role also lifts that override. User-level report Deny
        /// entries are not changed here.
        /// </summary>
        private void RoleAddAction(RoleViewModel obj)
        {
            Roles.Add(new UserRoleViewModel(new UserRole(),
                                            Dictionaries)
                      {
                          RoleId = obj.Id
                      });

            SelectedPermissionNodes.MuteEvents();
            foreach (var permissionViewModel in obj.Permissions)
            {
                if (!SelectedPermissionNodes.Contains(permissionViewModel))
                    SelectedPermissionNodes.Add(permissionViewModel);
                var userPermissionViewModel =
                    UserViewModel.UserPermissions.FirstOrDefault(
                        p =>
                        p.PermissionId == permissionViewModel.Id && string.IsNullOrEmpty(p.EntityType) && p.EntityId == null);
                if (userPermissionViewModel != null && userPermissionViewModel.PermissionStatus == PermissionStatus.Deny)
                    userPermissionViewModel.PermissionStatus = PermissionStatus.Grant;
            }

            SelectedPermissionNodes.UnmuteEvents();
            SelectedPermissionNodes.NotifyCollectionChanged();

            SelectedReportPermissionNodes.MuteEvents();
            foreach (var rolePermission in obj.ReportPermissions)
            {
                var report = Dictionaries.Report.SingleOrDefault(r => r.Id == rolePermission.EntityId);
                if (report != null && !SelectedReportPermissionNodes.Contains(report))
                    SelectedReportPermissionNodes.Add(report);
            }
            SelectedReportPermissionNodes.UnmuteEvents();
            SelectedReportPermissionNodes.NotifyCollectionChanged();
            OnPropertyChanged("RolesString");
        }

        #endregion


        /// <summary>
        /// Missing User, Roles or Properties are replaced with empty instances before
        /// base.OnModelUpdated runs, so the lazy collections and UserViewModel never see null.
        /// </summary>
        protected override void OnModelUpdated()
        {
            if (Model.User == null)
                Model.User = new Quirco.Common.Entities.Security.User();
            if (Model.User.Roles == null)
                Model.User.Roles = new List<UserRole>();
            if (Model.Properties == null)
                Model.Properties = new List<UserProfileProperty>();
            base.OnModelUpdated();
        }

        #region Overrides of ViewModel

        /// <summary>
        /// A Grant from the base check is returned at once. Otherwise a Grant or Deny from
        /// UserViewModel takes precedence, and any other result from it falls back to the base
        /// result.
        /// </summary>
        public override PermissionEvaluationResult CheckPermission(Permission permission)
        {
            var r = base.CheckPermission(permission);
            if (r != PermissionEvaluationResult.Grant)
            {
                var rv = UserViewModel.CheckPermission(permission);
                if (rv == PermissionEvaluationResult.Deny)
                    return rv;
                if (rv == PermissionEvaluationResult.Grant)
                    return rv;
            }
            return r;
        }

        #endregion

        #region Implementation of IHasCustomFieldValueCollection

        /// <summary>
        /// There are three paths. If the model has values, they are wrapped and sorted by
        /// SortOrder. If the model has none and the card is new, a list is created with one empty
        /// value per active, non-deleted custom field placed on Users. If the model has none and
        /// the card is not new, null is returned.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
        {
            get
            {
                if (_customFieldValues == null && Model.CustomFieldValues != null)
                {
                    _customFieldValues =
                        new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(
                                                                                                    Model.CustomFieldValues,
                                                                                                    cfv =>
                                                                                                    new
                        CustomFieldValueViewModel(
                            cfv,
                            Dictionaries),
                                                                                                    () =>
                                                                                                    new CustomFieldValue
                                                                                                        ());
                    _customFieldValues.Sort(a => a.SortOrder);
                }
                else if (_customFieldValues == null && IsNew)
                {
                    // Assigning the list to the model first makes the wrapper write into the
                    // model's own list, so the seeded values are part of what gets saved.
                    Model.CustomFieldValues = new List<CustomFieldValue>();
                    _customFieldValues =
                        new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(
                                                                                                    Model.CustomFieldValues,
                                                                                                    cfv =>
                                                                                                    new
                        CustomFieldValueViewModel(
                            cfv,
                            Dictionaries),
                                                                                                    () =>
                                                                                                    new CustomFieldValue
                                                                                                        ());
                    var customFields =
                        Dictionaries.CustomField.Where(cf => cf.CustomFieldPlacement == CustomFieldPlacement.Users && cf.IsActive && !cf.DeletedDate.HasValue);
                    foreach (var customField in customFields)
                    {
                        // Each seeded value starts empty and only links its custom field
                        // definition; the user fills it in on the card.
                        var customFieldValueViewModel = new CustomFieldValueViewModel(new CustomFieldValue(), Dictionaries) {CustomField = customField};
                        _customFieldValues.Add(customFieldValueViewModel);
                    }
                    // Sorting by SortOrder gives the seeded fields the same ordering as the path
                    // for existing values.
                    _customFieldValues.Sort(a => a.SortOrder);
                }
                return _customFieldValues;
            }
        }

        #endregion
    }
}
