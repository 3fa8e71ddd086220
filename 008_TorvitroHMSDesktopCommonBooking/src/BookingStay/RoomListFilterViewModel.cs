/*
 * Holds the room list's filter state: an exposure, a set of locations and a tags filter. Changes
 * to any of them surface as property changes of this view model, so an owner listening through its
 * change callback can rebuild its list. The reset command clears all three in turn.
 */
using System.Collections.ObjectModel;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using System.Collections.Specialized;
using Quirco.Common.Prism;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    public class RoomListFilterViewModel : ViewModel
    {
        private readonly ViewModelContext _context;
        private NamedCommand _cmdResetFilter;
        private long? _exposureId;
        private ObservableCollection<LocationViewModel> _selectedLocations;
        private TagsFilterViewModel _tags;

        public RoomListFilterViewModel(ViewModelContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Created on first read; every change inside the tags filter is passed on as a Tags
        /// change.
        /// </summary>
        public TagsFilterViewModel Tags =>
            _tags ??
                (_tags = new TagsFilterViewModel(_context, null, typeof(Room))
                .WithPropertyChangedCallback(p =>
                {
                    OnPropertyChanged(nameof(Tags));
                }) as TagsFilterViewModel);

        public ObservableCollection<LocationViewModel> SelectedLocations
        {
            get
            {
                if (_selectedLocations == null)
                {
                    _selectedLocations = new ObservableCollection<LocationViewModel>();
                    // Additions and removals inside the collection are reported as a
                    // SelectedLocations change, since the property's reference itself never
                    // changes.
                    _selectedLocations.CollectionChanged += delegate (object sender, NotifyCollectionChangedEventArgs args)
                    {
                        OnPropertyChanged(nameof(SelectedLocations));
                    };
                }
                return _selectedLocations;
            }
        }

        public ExposureViewModel Exposure
        {
            // Only the id is stored; the view model is looked up in the exposure dictionary on
            // each read.
            get { return _context.Dictionaries.Exposure.Get(_exposureId); }
            set
            {
                // Setting null always notifies; a non-null value notifies only when its id differs
                // from the stored one.
                if (value == null || _exposureId != value.Id)
                {
                    _exposureId = value?.Model.Id;
                    OnPropertyChanged(nameof(Exposure));
                }
            }
        }

        public NamedCommand CmdResetFilter =>
            _cmdResetFilter ?? (_cmdResetFilter =
                new NamedCommand("Сбросить фильтр", new DelegateCommand(CmdResetFilterExecute))
                .WithIcon("\uf00d"));
        private void CmdResetFilterExecute()
        {
            // Each of these steps raises its own notification, so a listener may be told more than
            // once for one reset.
            Exposure = null;
            SelectedLocations.Clear();
            Tags.ResetFilter();
        }
    }
}
