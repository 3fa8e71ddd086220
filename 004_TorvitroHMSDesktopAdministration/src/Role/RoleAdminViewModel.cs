/*
 * Edits a security role's id, name and permission list. The model's Permissions list is wrapped
 * once in RolePermissions, a nested collection of view models. Two selection collections are built
 * from it lazily on first read: one for general permissions with no entity type or id, and one for
 * per-report view permissions. Adding or removing an item in either selection calls back into this
 * class, which adds or removes the matching RolePermission through RolePermissions.
 * PermissionsMatcher lets the view compare permission items by id rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using ReportViewModel = Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.ReportViewModel;

namespace Torvitro.HMS.Desktop.AdministrationModule.Role
{
    public sealed class RoleAdminViewModel : DictionariesAwareViewModel<Quirco.Common.Entities.Security.Role>, Quirco.Common.Entities.IHasDisplayName
    {
        private List<ITreeNode> _allPermissionNodes;
        private ObservableCollectionEx<object> _selectedPermissionNodes;
        private NestedObservableCollection<RolePermission, RolePermissionViewModel> _rolePermissions;
        private ObservableCollectionEx<object> _selectedReportPermissionNodes;

        public RoleAdminViewModel(Quirco.Common.Entities.Security.Role model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        /// <summary>
        /// Makes sure Permissions is non-null before base processing, because RolePermissions and
        /// both selection getters wrap or enumerate it.
        /// </summary>
        protected override void OnModelUpdated()
        {
            if (base.Model.Permissions == null)
                base.Model.Permissions = new List<RolePermission>();
            base.OnModelUpdated();
        }

        public Func<object, object, bool> PermissionsMatcher
        {
            get
            {
                return PermissionsMatcherFunc;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollectionEx<object> SelectedReportPermissionNodes
        {
            get
            {
                // Built once and cached, so later reads return the same collection and do not
                // re-read the model's permissions.
                if (_selectedReportPermissionNodes == null)
                {
                    _selectedReportPermissionNodes = new ObservableCollectionEx<object>(z => ReportPermissionAddAction(z), z => ReportPermissionRemoveAction(z));
                    // Only report-view permissions tied to a specific Report entity are loaded,
                    // and ids with no matching report in the dictionary are skipped.
                    foreach (var p in base.Model.Permissions.Where(a => a.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id &&
                        a.EntityType == typeof(Report).FullName &&
                        a.EntityId != null))
                    {
                        var r = base.Dictionaries.Report.SingleOrDefault(a => a.Id == p.EntityId);
                        if (r != null)
                            _selectedReportPermissionNodes.Add(r);
                    }
                    _selectedReportPermissionNodes.FinishInitialization();
                }
                return _selectedReportPermissionNodes;
            }
        }

        /// <summary>
        /// Removes the one RolePermission granting view rights on this report and ignores objects
        /// that are not reports. SingleOrDefault throws if two entries match, and the add action's
        /// Any check keeps its own additions from duplicating.
        /// </summary>
        private void ReportPermissionRemoveAction(object obj)
        {
            var r = obj as ReportViewModel;
            if (r != null)
            {
                var vm2 = RolePermissions.SingleOrDefault(rp => rp.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id && rp.EntityType == typeof(Report).FullName &&
                    rp.EntityId == r.Id);
                if (vm2 != null)
                    RolePermissions.Remove(vm2);
            }

            // recompute UI
            SelectedReportPermissionNodes.NotifyCollectionChanged();
        }

        private void ReportPermissionAddAction(object obj)
        {
            var r = obj as ReportViewModel;
            if (r != null)
            {
                // The add is skipped when the role already holds this report permission, so
                // selecting a report twice still yields one entry.
                if (!RolePermissions.Any(rp => rp.EntityType == typeof(Report).FullName && rp.EntityId == r.Id && rp.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id))
                {
                    var vm = new RolePermissionViewModel(new RolePermission()) {
                        EntityType = typeof(Report).FullName,
                        EntityId = r.Id,
                        PermissionId = TorvitroPermission.Reporting_Module_ReportCanView.Id
                    };

                    RolePermissions.Add(vm);
                }
            }

            // recompute UI
            SelectedReportPermissionNodes.NotifyCollectionChanged();
        }

        public List<ITreeNode> AllPermissionNodes
        {
            get
            {
                // The tree is built from the permission dictionary on first read and then cached.
                return _allPermissionNodes ?? (_allPermissionNodes = PermissionGroupViewModel.ConvertPermissionsToTree(Dictionaries.Permissions));
            }
        }

        public ObservableCollectionEx<object> SelectedPermissionNodes
        {
            get
            {
                if (_selectedPermissionNodes == null)
                {
                    _selectedPermissionNodes = new ObservableCollectionEx<object>(z => PermissionAddAction(z), z => PermissionRemoveAction(z));
                    // Only general permissions, with no entity type or id, are loaded here;
                    // per-report ones belong to SelectedReportPermissionNodes.
                    foreach (var p in Model.Permissions.Where(p => string.IsNullOrEmpty(p.EntityType) && p.EntityId == null))
                    {
                        var p2 = Dictionaries.Permissions.SingleOrDefault(p3 => p3.Id == p.PermissionId);
                        if (p2 != null)
                            _selectedPermissionNodes.Add(p2);
                    }

                    _selectedPermissionNodes.FinishInitialization();
                }
                return _selectedPermissionNodes;
            }
        }

        private void PermissionRemoveAction(object obj)
        {
            var p = obj as PermissionViewModel;
            if (p != null)
            {
                // Matches only the general entry for this permission id, so report-scoped entries
                // that share the id are left untouched.
                var vm = RolePermissions.SingleOrDefault(rp => rp.PermissionId == p.Id && string.IsNullOrEmpty(rp.EntityType) && rp.EntityId == null);
                if (vm != null)
                    RolePermissions.Remove(vm);
            }
        }

        private void PermissionAddAction(object obj)
        {
            var p = obj as PermissionViewModel;
            if (p != null)
            {
                // Creates a general entry that carries only the permission id; EntityType and
                // EntityId keep the new RolePermission's defaults.
                var vm = new RolePermissionViewModel(new RolePermission()) {PermissionId = p.Id};
                RolePermissions.Add(vm);
            }
        }

        public long Id
        {
            get
            {
	            return base.Model.Id;
            }
            set
            {
                // Notification is skipped when the value is unchanged, whereas Name below notifies
                // on every set.
                if (base.Model.Id != value)
                {
                    base.Model.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public string Name
        {
            get
            {
                return base.Model.Name;
            }
            set
            {
	            Model.Name = value;
                OnPropertyChanged("Name");
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<RolePermission, RolePermissionViewModel> RolePermissions
        {
            // Created over the model's Permissions list, with one factory that wraps an existing
            // RolePermission and one that creates an empty RolePermission.
            get { return _rolePermissions ?? (_rolePermissions = new NestedObservableCollection<RolePermission, RolePermissionViewModel>(base.Model.Permissions, 
                p => new RolePermissionViewModel(p),
                () => new RolePermission())); }
        }

        /// <summary>
        /// Objects that are not permission view models fall back to reference equality. Two
        /// permission view models match when their Ids are equal, for example two separate
        /// instances that both have Id 5.
        /// </summary>
        private bool PermissionsMatcherFunc(object arg1, object arg2)
        {
            var permission1 = arg1 as Infrastructure.ViewModels.PermissionViewModel;
            var permission2 = arg2 as Infrastructure.ViewModels.PermissionViewModel;
            if (permission1 == null || permission2 == null)
            {
                return arg1 == arg2;
            }
            return permission1.Id == permission2.Id;
        }

        /// <summary>
        /// As an explicit interface implementation, DisplayName is reachable only through
        /// IHasDisplayName, and it returns the role name.
        /// </summary>
        string Quirco.Common.Entities.IHasDisplayName.DisplayName
        {
            get
            {
                return base.Model.Name;
            }
        }
    }
}
