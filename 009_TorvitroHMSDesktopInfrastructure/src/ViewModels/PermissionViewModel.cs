/*
 * Read-only wrapper for a security Permission that exposes its fields for display. Equality is by
 * Id, so two wrappers of the same permission compare equal.
 */
using System;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    public class PermissionViewModel : ViewModel<Permission>, IHasDisplayName
    {
        public PermissionViewModel(Permission model)
        {
            UpdateModel(model);
        }

        /// <summary>
        /// Получает подкатегории разрешения
        /// </summary>
        public string[] Categories => Model.Category.Split(new[] { '\\', '/' });
        public string Code => Model.Code;
        public string Name => Model.Name;
        public long Id => Model.Id;
        public string DisplayName => Model.Name;
        
        protected bool Equals(PermissionViewModel other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Equality and the hash code both use only Id, so they agree when used in sets and
            // dictionaries.
            return obj is PermissionViewModel && Equals((PermissionViewModel)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
