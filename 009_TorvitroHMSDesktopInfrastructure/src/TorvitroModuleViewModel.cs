/*
 * Base class for module view models that need the current client context. It stores the context
 * and uses the current principal to add a navigation section only when the user is allowed to see
 * it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Entities;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public abstract class TorvitroModuleViewModel : ModuleViewModel
    {
        private readonly IClientContext _clientContext;
        public IClientContext ClientContext
        {
            get { return _clientContext; }
        }

        public TorvitroModuleViewModel(
            IClientContext clientContext,
            IRecentItemsModel recent,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IModalDialogService modalDialogService)
            : base(recent, regionManager, eventAggregator, modalDialogService)
        {
            _clientContext = clientContext;
        }


        /// <summary>
        /// Example: passing no permissions creates an empty array, not null, so Any is false and
        /// the section is skipped. A null array adds the section unconditionally. Otherwise one
        /// permission evaluating to True is enough. The principal is cast to QuircoPrincipal, so
        /// any other principal type makes the cast throw.
        /// </summary>
        protected void AddSectionWithPermissionCheck(
            ObservableCollection<NavigationIntent> sections,
            ViewNavigationIntent section, params Permission[] permissions)
        {
            bool hasAccess = (permissions == null);
            // Проверяем, может ли данный пользователь отображать эти настройки
            if (permissions != null &&
                permissions.Any(permission => ((QuircoPrincipal)_clientContext.CurrentPrincipal).CheckPermission(permission) == PermissionEvaluationResult.True))
            {
                // Пользователь может отображать эти настройки
                hasAccess = true;
            }

            // Доступ к секции: 
            if (hasAccess)
                sections.Add(section);
        }
    }
}
