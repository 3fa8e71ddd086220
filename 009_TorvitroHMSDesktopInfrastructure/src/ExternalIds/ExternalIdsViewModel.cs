/*
 * Presents a list of external identifier entities as a bindable collection, with one child view
 * model per entity. Each child exposes its entity's fields and builds a display text that turns
 * the system id into an HTML link when a URL is present.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalIds
{
    public class ExternalIdsViewModel : ViewModel<List<ExternalId>>
    {
        ObservableCollection<ExternalIdViewModel> _externalIds;
        public ExternalIdsViewModel(List<ExternalId> model)
        {
            UpdateModel(model);
        }
        
        /// <summary>
        /// The collection is built once from Model on first read and then cached, so entities added
        /// to or removed from the list later do not appear in it.
        /// </summary>
        public ObservableCollection<ExternalIdViewModel> ExternalIds => _externalIds ?? (_externalIds = new ObservableCollection<ExternalIdViewModel>(Model.Select(e=> new ExternalIdViewModel(e))));
        
    }

    public class ExternalIdViewModel : ViewModel<ExternalId>
    {
        public ExternalIdViewModel(ExternalId model)
        {
            UpdateModel(model);
        }

        public string SystemId => Model.SystemId;

        public string Value
        {
            get { return Model.Value; }
            set
            {
                // Edits go straight into the wrapped entity, so the parent list sees them without
                // a copy step.
                Model.Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public string Url => Model.Url; 

        public string Text
        {
            get
            {
                // A non-empty Url wraps SystemId in an anchor: Url "u" and SystemId "S" give <a
                // href="u">S</a>. A null or empty Url returns SystemId unchanged, with no markup.
                return !string.IsNullOrEmpty(Url)
                    ? "<a href=\"" + Url + "\">" + SystemId + "</a>"
                    : SystemId;
            }
        }
    }
}
