// Stand-in for the Quirco Prism extensions: base of a module's navigation view model: its
// sections, main commands, hot key, and navigation to sections.
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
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
        /// Shows the number of entries of the section's list beside its title.
        /// </summary>
        protected void UpdateCardIntentCounters(ViewNavigationIntent intent)
        {
            var list = intent.ViewModel as ICollection;
            intent.Counter = list?.Count;
        }

        /// <summary>
        /// A link opens the section whose view is named by the link's host
        /// (torvitro://ViewName/...).
        /// </summary>
        public virtual bool CanHandleUri(HyperlinkUri uri)
        {
            return FindSection(uri) != null;
        }

        public virtual void Navigate(HyperlinkUri uri)
        {
            var section = FindSection(uri);
            if (section != null)
                SelectedSection = section;
        }

        private ViewNavigationIntent FindSection(HyperlinkUri uri)
        {
            return Sections.SelectMany(s => s.EnumerateAll()).OfType<ViewNavigationIntent>()
                .FirstOrDefault(i => string.Equals(i.ViewName, uri.Host, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
