/*
 * Wraps a booking package model for display and editing, reading its code, name and display name
 * from the package dictionary by the model's package id. Changing the selection or the count
 * publishes the model through the event aggregator as a booking package changed event, so
 * listeners can react.
 */
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Torvitro.HMS.Desktop.Common.Booking.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    public sealed class BookingPackageViewModel : DictionariesAwareViewModel<BookingPackageModel>
    {
        readonly IEventAggregator _eventAggregator;
        private bool _isSelected;
        private PackageViewModel _package;

        /// <summary>
        /// Setting the initial selection here publishes no event; only the IsSelected setter does.
        /// </summary>
        public BookingPackageViewModel(IEventAggregator eventAggregator, DictionaryRegistry dictionaries, BookingPackageModel model, bool isSelected = false)
            : base(dictionaries)
        {
            _eventAggregator = eventAggregator;
            _isSelected = isSelected;
            UpdateModel(model);
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Publishes on every set, even when the value is unchanged, unlike Count.
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
                PackageChanged();
            }
        }

        public bool IsDefault
        {
            get { return Model.IsForced; }
        }

        void PackageChanged()
        {
            _eventAggregator.GetEvent<BookingPackageChangedEvent>().Publish(Model);
        }

        public long Id
        {
            get { return Model.PackageId; }
        }

        public int? Count
        {
            get { return Model.Count; }
            set
            {
                // An unchanged count, such as setting 2 over 2, raises no notification and
                // publishes nothing.
                if (Model.Count == value) return;
                Model.Count = value;
                OnPropertyChanged(() => Count);
                PackageChanged();
            }
        }

        public string Code
        {
            get { return Dictionaries.Package.Get(Model.PackageId).Code; }
        }

        public string Name
        {
            get { return Dictionaries.Package.Get(Model.PackageId).Name; }
        }

        public string DisplayName
        {
            get { return Dictionaries.Package.Get(Model.PackageId).DisplayName; }
        }

        public PackageViewModel Package
        {
            // Looks up the package once and caches it, while Code, Name and DisplayName query the
            // dictionary on every read.
            get { return _package ?? (_package = Dictionaries.Package.Get(Model.PackageId)); }
        }
    }
}
