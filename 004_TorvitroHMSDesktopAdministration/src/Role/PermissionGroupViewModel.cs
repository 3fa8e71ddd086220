/*
 * Builds a tree of permission groups and permission leaves from each permission's Categories
 * array, which acts as a path. ConvertPermissionsToTree makes one root group per first category.
 * Each group's constructor works out its depth from its parent chain. It then recursively makes
 * subgroups keyed on the category at that depth, and leaves for permissions whose path ends there.
 * For example, a permission with Categories ["A","B"] ends up as a leaf under group B, which sits
 * under root A.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Role
{
    public class PermissionGroupViewModel : ITreeNode
    {
        public IEnumerable<object> ChildNodes { get; private set; }
        public ITreeNode ParentNode { get; private set; }

        public string Name { get; private set; }

        public PermissionGroupViewModel(PermissionGroupViewModel parentGroup, string groupName, List<PermissionViewModel> permissions)
        {
            Name = groupName;
            ParentNode = parentGroup;

            // level is the index of the next category to group on: 1 for a root, plus one for each
            // ancestor found by walking ParentNode up to null.
            int level = 1;
            for (ITreeNode pg = ParentNode; pg != null; pg = pg.ParentNode) ++level;
            
            var children = new List<ITreeNode>();
            // Subgroups are added before leaves, so within a group the nested groups come first.
            // Each subgroup is built with this as its parent, so it computes level + 1.
            children.AddRange(permissions.Where(p => p.Categories.Length > level).GroupBy(p => p.Categories[level]).Select(permissionViewModels => new PermissionGroupViewModel(this, permissionViewModels.Key, permissionViewModels.ToList())).ToList());
            // A permission whose Categories length is at most level has no further category, so it
            // stops here as a leaf.
            children.AddRange(permissions.Where(p => p.Categories.Length <= level).Select(permission => new PermissionNodeViewModel(permission.Model, this)).ToList());
            ChildNodes = children;
        }

        public static List<ITreeNode> ConvertPermissionsToTree(IEnumerable<PermissionViewModel> permissions)
        {
            // A permission with an empty Categories array gives FirstOrDefault null, so it lands
            // in a root group whose Name is null.
            return permissions.GroupBy(p => p.Categories.FirstOrDefault()).Select(
                permissionViewModels => new PermissionGroupViewModel(null, permissionViewModels.Key,
                permissionViewModels.ToList()) as ITreeNode).ToList();
        }
    }

    public class PermissionNodeViewModel : PermissionViewModel, ITreeNode
    {
        public PermissionNodeViewModel(Quirco.Common.Entities.Security.Permission model, PermissionGroupViewModel permissionGroupViewModel)
            : base(model)
        {
            ParentNode = permissionGroupViewModel;
        }

        /// <summary>
        /// A leaf has no children, so it returns null rather than an empty sequence.
        /// </summary>
        public IEnumerable<object> ChildNodes { get { return null; } }

        public ITreeNode ParentNode { get; private set; }

        /// <summary>
        /// The tree's Name is routed explicitly to the inherited permission name.
        /// </summary>
        string ITreeNode.Name { get { return base.Name; } }
    }
}
