/*
 * Hosts one dictionary editor in the administration module. It records the names of the list,
 * details and commands views, builds the actual list view model through a supplied factory on
 * first access, and exposes that model's commands. A selection from the grid or from the wrapped
 * model is copied into PropertyPanelSelection unless save-per-element mode is on; in that mode the
 * property panel keeps its current item. IsSavePerElement is also passed down to the wrapped model
 * when it supports it, and ProcessListPerElement reports the same flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.ModuleViews
{
    public class DictionaryManagementViewModel : ViewModel, IDictionaryEntityPresentation, IHasCommands, IProcessListPerElement
    {
        public string ListViewName { get; private set; }
        public string DetailsViewName { get; private set; }
        public string CommandsViewName { get; private set; }

        /// <summary>
        /// Called once, from BuildContext; its result is cached in _wrappedContext.
        /// </summary>
        private readonly Func<object> _viewModelResolver;
        private readonly DictionaryRegistry _dictionaries;
        public DictionaryRegistry Dictionaries => _dictionaries;

        private bool _isSavePerElement;
        public bool IsSavePerElement
        {
            get { return _isSavePerElement; }
            set
            {
                // Reading WrappedContext below runs the factory if the wrapped model has not been
                // built yet, so setting this flag also creates it. Like the other setters here, it
                // raises a notification even when the value is unchanged.
                _isSavePerElement = value;

                var viewModel = WrappedContext as ISavePerElementAware;

                if (viewModel != null)
                    viewModel.IsSavePerElement = _isSavePerElement;
                
                OnPropertyChanged("IsSavePerElement");
            }
        }

        private bool _showSystemColumns;
        public bool ShowSystemColumns
        {
            get { return _showSystemColumns; }
            set
            {
                _showSystemColumns = value;
                OnPropertyChanged("ShowSystemColumns");
            }
        }

        private bool _showSystemColumnsOptionAvailable;
        public bool ShowSystemColumnsOptionAvailable
        {
            get { return _showSystemColumnsOptionAvailable; }
            set
            {
                _showSystemColumnsOptionAvailable = value;
                OnPropertyChanged("ShowSystemColumnsOptionAvailable");
            }
        }

        private string _dictionaryTitle;
        public string DictionaryTitle
        {
            get
            {
                return _dictionaryTitle;
            }
            set
            {
                _dictionaryTitle = value;
                OnPropertyChanged("DictionaryTitle");
            }
        }

        private object _wrappedContext;
        public object WrappedContext => _wrappedContext ?? (_wrappedContext = this.BuildContext());

        private object BuildContext()
        {
            // The resolver may return any object; selection forwarding and commands apply only
            // when it implements the matching interfaces.
            var wrappedContext = _viewModelResolver();
            var selectedAware = wrappedContext as Quirco.Common.Mvvm.Collections.ISelectionAware;

            if (selectedAware != null)
            {
                selectedAware.SelectedItemChanged += (sender, args) =>
                    {                        
                        // The mode is checked when the event fires, so switching modes affects
                        // later selections without resubscribing.
                        if (!this.IsSavePerElement)
                            PropertyPanelSelection = selectedAware.SelectedItem;
                    };
            }

            return wrappedContext;
        }

        private object _propertyPanelSelection;
        public object PropertyPanelSelection
        {
            get
            {
                return _propertyPanelSelection;
            }
            set
            {
                _propertyPanelSelection = value;
                OnPropertyChanged("PropertyPanelSelection");
            }
        }

        private object _selectedItem;
        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Null is ignored, so deselecting leaves the previous item and the property panel
                // selection in place.
                if (value == null)
                    return;

                _selectedItem = value;
                if (!this.IsSavePerElement)
                    PropertyPanelSelection = value;

                OnPropertyChanged("SelectedItem");
            }
        }

        public DictionaryManagementViewModel(DictionaryRegistry dictionaries, string dictTitle, 
            string listViewName, string detailsViewName, string commandsViewName, Func<object> viewModelResolver, bool showSystemColumnsOptionAvailable = true)
        {
            _dictionaries = dictionaries;
            ListViewName = listViewName;
            DetailsViewName = detailsViewName;
            CommandsViewName = commandsViewName;
            _viewModelResolver = viewModelResolver;
            _dictionaryTitle = dictTitle;
            // Set through the property so a change notification is raised, unlike the fields
            // assigned above.
            ShowSystemColumnsOptionAvailable = showSystemColumnsOptionAvailable;
        }

      
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                // Returns null when the wrapped model has no commands; reading this builds the
                // wrapped model if needed.
                var self = this.WrappedContext as IHasCommands;

                return (self != null) ? self.Commands : null;
            }
        }

        public bool ProcessListPerElement => this.IsSavePerElement;
    }
}
