/*
 * Wraps a location dictionary entry as a tree node and resolves its parent and children through
 * Dictionaries.Location by ParentLocationId. The parent lookup is cached in _parentLocation and
 * dropped whenever either setter writes a new parent id. The children query is built once and runs
 * again on each enumeration. FullName walks up the parent chain to put the ancestors' names in
 * front.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class LocationViewModel : PropertySpecificDictionaryViewModel<Location>, ITreeNode
    {
        /// <summary>
        ///     Id родительской локации
        /// </summary>
        public long? ParentLocationId
        {
            get { return Model.ParentLocationId; }
            set
            {
                if (Model.ParentLocationId == value)
                    return;
                Model.ParentLocationId = value;
                // Clearing the cache makes the next ParentLocation read look the parent up by the
                // new id instead of returning the old one.
                _parentLocation = null;
                OnPropertyChanged("ParentLocationId");
            }
        }

        private LocationViewModel _parentLocation;

        /// <summary>
        ///     Родительская локация
        /// </summary>
        public LocationViewModel ParentLocation
        {
            get { return _parentLocation ?? (_parentLocation = Dictionaries.Location.Get(Model.ParentLocationId)); }
            set
            {
                // A null value always writes a null id and notifies, even when there was already
                // no parent. A non-null value is skipped when its Id already matches.
                if (value == null || Model.ParentLocationId != value.Id)
                {
                    Model.ParentLocationId = value?.Model.Id;
                    _parentLocation = null;
                    OnPropertyChanged("ParentLocation");
                }
            }
        }

        private IEnumerable<LocationViewModel> _childLocations;

        /// <summary>
        ///     Дочерние локации
        /// </summary>
        public IEnumerable<LocationViewModel> ChildLocations
        {
            get
            {
                // The cached object is the deferred LINQ query, not a snapshot. Each enumeration
                // filters Dictionaries.Location again, so it picks up locations added or
                // reparented since and skips any with DeletedDate set.
                return _childLocations ??
                       (_childLocations = Dictionaries.Location.Where(l => l.ParentLocationId == Id
                                                                           && l.Model.DeletedDate == null));
            }
        }

        public IEnumerable<object> ChildNodes => ChildLocations;

        public ITreeNode ParentNode => ParentLocation;

        public string FullName
        {
            // Builds the name recursively with single spaces: "Room 12" under "Floor 3" under
            // "Building A" gives "Building A Floor 3 Room 12", and a root returns just Name.
            get { return ParentLocation != null ? ParentLocation.FullName + " " + Name : Name; }
        }

        public LocationViewModel(Location model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
