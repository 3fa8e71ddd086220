// Stand-in for the Quirco Prism extensions: base of a module's navigation view model: its
// sections, main commands, hot key, and navigation to sections.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation.Links;

namespace Quirco.Common.Prism.Navigation.Base
{
    public abstract class ModuleViewModel : ViewModel, IModuleNavigationManager, IHyperlinkHandler
    {
        /// <summary>
        /// Region the sections' views are shown in.
        /// </summary>
        public const string ContentRegionName = "MainRegion";

        private ObservableCollection<NavigationIntent> _sections;
        private ObservableCollection<IModuleCommand> _mainCommands;
        private NavigationIntent _selectedSection;

        protected ModuleViewModel(IRecentItemsModel recent, IRegionManager regionManager, IEventAggregator eventAggregator, IModalDialogService modalDialogService)
        {
            Recent = recent;
            RegionManager = regionManager;
            EventAggregator = eventAggregator;
            ModalDialogService = modalDialogService;
        }

        public IRecentItemsModel Recent { get; }

        public IRegionManager RegionManager { get; }

        public IEventAggregator EventAggregator { get; }

        public IModalDialogService ModalDialogService { get; }

        public abstract string ModuleName { get; }

        public virtual string ModuleIcon => null;

        public virtual Key HotKey => Key.None;

        /// <summary>
        /// Whether selecting the module in the shell opens its first section at once.
        /// </summary>
        public bool ActivateFirstSection { get; set; } = true;

        public ObservableCollection<NavigationIntent> Sections => _sections ?? (_sections = InitializeSections());

        public ObservableCollection<IModuleCommand> MainCommands => _mainCommands ?? (_mainCommands = InitializeMainCommands());

        public NavigationIntent SelectedSection
        {
            get { return _selectedSection; }
            set
            {
                _selectedSection = value;
                OnPropertyChanged();
                value?.Navigate();
            }
        }

        protected virtual ObservableCollection<NavigationIntent> InitializeSections()
        {
            return new ObservableCollection<NavigationIntent>();
        }

        protected virtual ObservableCollection<IModuleCommand> InitializeMainCommands()
        {
            return new ObservableCollection<IModuleCommand>();
        }

        /// <summary>
        /// A command that opens the card of the given view with the view model the factory builds
        /// when the command runs; the command's name is the card's title.
        /// </summary>
        protected CardActivationDelegateCommand CreateCardActivationCommand(string name, Type viewType, Func<object> viewModelFactory, Permission[] requiredPermissions)
        {
            return new CardActivationDelegateCommand(this, name, () => new CardActivationIntent(this, name, viewType.Name, viewModelFactory()), requiredPermissions);
        }

        /// <summary>
        /// Shows the card's view in the content region with the card's view model, and remembers
        /// it among the recent items.
        /// </summary>
        public virtual void ActivateCard(CardActivationIntent intent)
        {
            NavigateContent(intent.ViewName, intent.ViewModel, result =>
            {
                if (result.Result == true)
                    Recent.Add(intent);
            });
        }

        /// <summary>
        /// Navigates the content region to the view. Once the shown view and its view model agreed
        /// to be left and were told so, the view navigated to (found in the region or built) gets
        /// the view model as its DataContext before the region adds and activates it and tells it
        /// of the navigation. Only this request's view gets it: another navigation may run while
        /// this one waits for a confirmation. A card that closes takes its view out of the region
        /// again, unless the view shows another card by then.
        /// </summary>
        internal void NavigateContent(string viewName, object viewModel, Action<NavigationResult> callback)
        {
            var region = RegionManager.Regions[ContentRegionName];
            var target = new Uri(viewName, UriKind.RelativeOrAbsolute);
            EventHandler<RegionNavigationEventArgs> navigating = (sender, e) =>
            {
                if (viewModel == null || !ReferenceEquals(e.NavigationContext.Uri, target))
                    return;
                var view = (FrameworkElement)e.View;
                view.DataContext = viewModel;
                if (viewModel is ICloseableCard card)
                {
                    EventHandler closed = null;
                    closed = (s, args) =>
                    {
                        card.Closed -= closed;
                        if (ReferenceEquals(view.DataContext, viewModel) && region.Views.Contains(view))
                            region.Remove(view);
                    };
                    card.Closed += closed;
                }
            };
            region.NavigationService.Navigating += navigating;
            region.RequestNavigate(target, result =>
            {
                region.NavigationService.Navigating -= navigating;
                callback(result);
            });
        }

        /// <summary>
        /// A link is handled by the module named by its host (the view model's type name) when
        /// the module has a [NavigationMethod] of the link's path name, or when the path names the
        /// view model of one of its sections and its [NavigationMethod] that names this module as
        /// handler ("/BookingListViewModel/SetFilter").
        /// </summary>
        public virtual bool CanHandleUri(HyperlinkUri uri)
        {
            return string.Equals(uri.Host, GetType().Name, StringComparison.OrdinalIgnoreCase) && FindNavigationMethod(uri, out _, out _) != null;
        }

        /// <summary>
        /// Calls the navigation method with the link's query values (converted to the parameter
        /// types); parameters the link leaves out get their default values.
        /// </summary>
        public virtual void Navigate(HyperlinkUri uri)
        {
            var method = FindNavigationMethod(uri, out var target, out var section);
            if (method == null)
                throw new InvalidOperationException("The link " + uri + " is not handled by " + GetType().Name);
            // A section's method runs once the section is shown.
            if (section != null)
                SelectedSection = section;
            var query = ParseQuery(uri.Query);
            var arguments = method.GetParameters().Select(p =>
            {
                string value;
                if (!query.TryGetValue(p.Name, out value))
                    return p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
                var type = Nullable.GetUnderlyingType(p.ParameterType) ?? p.ParameterType;
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
            }).ToArray();
            method.Invoke(target, arguments);
        }

        private MethodInfo FindNavigationMethod(HyperlinkUri uri, out object target, out ViewNavigationIntent section)
        {
            var path = uri.AbsolutePath.Trim('/').Split('/');
            target = this;
            section = null;
            if (path.Length == 2)
            {
                section = Sections.SelectMany(s => s.EnumerateAll()).OfType<ViewNavigationIntent>()
                    .FirstOrDefault(s => string.Equals(s.ViewModel?.GetType().Name, path[0], StringComparison.OrdinalIgnoreCase));
                target = section?.ViewModel;
                if (target == null)
                    return null;
            }
            var name = path[path.Length - 1];
            var handlerType = GetType();
            var ownMethod = target == this;
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)
                    && m.GetCustomAttributes<NavigationMethodAttribute>(true).Any(a => ownMethod || (a.HandlerType != null && a.HandlerType.IsAssignableFrom(handlerType))));
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            return query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : string.Empty, StringComparer.OrdinalIgnoreCase);
        }
    }
}
