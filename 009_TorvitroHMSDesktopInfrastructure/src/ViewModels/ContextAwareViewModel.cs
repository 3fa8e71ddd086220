using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;


namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Adds access to the view model context and to the current property's currency on top of
    /// dictionary access.
    /// </summary>
    public abstract class ContextAwareViewModel<T> : DictionariesAwareViewModel<T>
    {
        private readonly ViewModelContext _context;

        protected ContextAwareViewModel(ViewModelContext context)
            : base(context.Dictionaries)
        {
            _context = context;
        }

        public ViewModelContext Context => _context;

        private PropertyViewModel _currentProperty;

        /// <summary>
        /// The property is looked up once and cached. If the current property id changes later,
        /// this still returns the first property.
        /// </summary>
        public PropertyViewModel CurrentProperty =>
            _currentProperty ?? (_currentProperty = Dictionaries.Property.Get(_context.SecurityContext.CurrentPropertyId));


        public long LocalCurrencyId => CurrentProperty.LocalCurrency.Id;


        public CurrencyViewModel LocalCurrency => CurrentProperty.LocalCurrency;

        /// <summary>
        /// Whether the current user may do what the permission names with this object: a model that
        /// carries its own permissions (set by the server) decides, otherwise the user's rights.
        /// </summary>
        public virtual bool HasPermission(Permission permission)
        {
            var entity = Model as IHasPermissions;
            if (entity != null)
                return entity.CheckPermission(permission) == PermissionEvaluationResult.Allow;
            return SecurityContextExtension.CheckPermission(permission, _context.SecurityContext.CurrentPrincipal) == PermissionEvaluationResult.Allow;
        }

        /// <summary>
        /// True when every given permission is held; no permissions given means none is needed.
        /// </summary>
        public bool HasAllPermissions(params Permission[] permissions)
        {
            return permissions == null || permissions.All(HasPermission);
        }
    }
}
