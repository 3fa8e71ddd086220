/*
 * Presents a GuestsLayout (an adult count, five child category counts, a room count, and extra-bed
 * and undefined flags) as a bindable view model. The constructor reads the guest class dictionary
 * and builds a ChildClassViewModel for each child category found. Each one gets a callback that
 * runs UpdateChildsCounts, which pushes its count into the model through the count setters. Each
 * setter writes to Model only when the value differs, raises its own notification, then calls
 * OnLayoutChanged to run the optional callback and refresh the totals. Bulk setters
 * (SelectedGuestClassType, Value) write to Model directly, then raise all properties and push the
 * model counts back into the child view models so both sides agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls
{
    public sealed class LayoutViewModel : DictionariesAwareViewModel<GuestsLayout>, IHasDisplayName
    {
        #region Fields

        /// <summary>
        /// Enabled flag, name and count view model for Child1, taken from the matching dictionary
        /// entry. If the dictionary has no such entry, they stay false, null and null. The same
        /// holds for Child2 to Child5 below.
        /// </summary>
        private readonly bool _child1Enabled;
        private readonly string _child1Name;
        private readonly ChildClassViewModel _child1ViewModel;
        
        private readonly bool _child2Enabled;
        private readonly string _child2Name;
        private readonly ChildClassViewModel _child2ViewModel;

        private readonly bool _child3Enabled;
        private readonly string _child3Name;
        private readonly ChildClassViewModel _child3ViewModel;

        private readonly bool _child4Enabled;
        private readonly string _child4Name;
        private readonly ChildClassViewModel _child4ViewModel;

        private readonly bool _child5Enabled;
        private readonly string _child5Name;
        private readonly ChildClassViewModel _child5ViewModel;

        /// <summary>
        /// Built on the first read of Children and cached from then on. The child view models are
        /// readonly, so the cached list never needs rebuilding.
        /// </summary>
        private List<ChildClassViewModel> _children; 

        /// <summary>
        /// Cache for GuestClassTypes. It is filled once, which is enough because the enabled flags
        /// it depends on are readonly.
        /// </summary>
        private IList<KeyValuePair<GuestClassType, string>> _guestClassTypes;

        /// <summary>
        /// Lower bound for AdultCount. It is applied only inside the MinAdults setter, not by
        /// AdultCount itself.
        /// </summary>
        private int _minAdults;
        /// <summary>
        /// Null means AdultCount has no upper bound.
        /// </summary>
        private int? _maxAdults;

        /// <summary>
        /// Optional owner callback, invoked by OnLayoutChanged after every effective change to the
        /// layout.
        /// </summary>
        private readonly Action _layoutChanged;

        /// <summary>
        /// Starts true and becomes false only when SelectedGuestClassType selects a guest class
        /// whose DoSettleOnMainPlace is false.
        /// </summary>
        private bool _canEditExtraBed = true;

        #endregion
 
        public LayoutViewModel(DictionaryRegistry dictionaries, GuestsLayout model)
            : this(dictionaries, model, null)
        {
        }

        public LayoutViewModel(DictionaryRegistry dictionaries, GuestsLayout model, Action layoutChanged = null)
            : base(dictionaries)
        {
            _layoutChanged = layoutChanged;
            // Entries are matched on GuestClassType. If two entries share a type, the later one
            // overwrites the fields, since readonly fields may be reassigned inside a constructor.
            foreach (var gc in dictionaries.GuestClass.ToList())
            {
                switch (gc.GuestClassType)
                {
                    case GuestClassType.Child1:
                        _child1Enabled = gc.IsActive;
                        _child1Name = gc.Name;
                        // The child view model starts from the count in the model argument. Its
                        // callback re-syncs all five categories, not just this one.
                        _child1ViewModel = new ChildClassViewModel(gc.Name, gc.SortOrder, gc.IsActive, model.Child1Count, 
                            () => UpdateChildsCounts());
                        break;
                    case GuestClassType.Child2:
                        _child2Enabled = gc.IsActive;
                        _child2Name = gc.Name;
                        _child2ViewModel = new ChildClassViewModel(gc.Name, gc.SortOrder, gc.IsActive, model.Child2Count,
                            () => UpdateChildsCounts());
                        break;
                    case GuestClassType.Child3:
                        _child3Enabled = gc.IsActive;
                        _child3Name = gc.Name;
                        _child3ViewModel = new ChildClassViewModel(gc.Name, gc.SortOrder, gc.IsActive, model.Child3Count,
                            () => UpdateChildsCounts());
                        break;
                    case GuestClassType.Child4:
                        _child4Enabled = gc.IsActive;
                        _child4Name = gc.Name;
                        _child4ViewModel = new ChildClassViewModel(gc.Name, gc.SortOrder, gc.IsActive, model.Child4Count,
                            () => UpdateChildsCounts());
                        break;
                    case GuestClassType.Child5:
                        _child5Enabled = gc.IsActive;
                        _child5Name = gc.Name;
                        _child5ViewModel = new ChildClassViewModel(gc.Name, gc.SortOrder, gc.IsActive, model.Child5Count,
                            () => UpdateChildsCounts());
                        break;
                }
            }

            UpdateModel(model);
        }

        #region Model wrappers

        /// <summary>
        /// Like the other wrapped setters, this returns early on an equal value, so repeated
        /// assignments raise no notification and do not call the layout callback.
        /// </summary>
        public bool PutOnExtraBed
        {
            get { return Model.PutOnExtraBed; }
            set
            {
                if (Model.PutOnExtraBed != value)
                {
                    Model.PutOnExtraBed = value;
                    OnPropertyChanged("PutOnExtraBed");
                    OnLayoutChanged();
                }
            }
        }
        /// <summary>
        /// Null is allowed here. RoomsCountStr displays null as one room.
        /// </summary>
        public int? RoomCount
        {
            get { return Model.RoomCount; }
            set
            {
                if(Model.RoomCount != value)
                {
                    Model.RoomCount = value;
                    OnPropertyChanged(nameof(RoomCount));
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// The setter is private and notifies even when the value is unchanged. It is driven only
        /// by SelectedGuestClassType.
        /// </summary>
        public bool CanEditExtraBed
        {
            get { return _canEditExtraBed; }
            private set
            {
                _canEditExtraBed = value;
                OnPropertyChanged(nameof(CanEditExtraBed));
            }
        }
        public bool Undefined
        {
            get { return Model.IsUndefined; }
            set
            {
                if (Model.IsUndefined != value)
                {
                    Model.IsUndefined = value;
                    OnPropertyChanged("Undefined");
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Computed from the model on every read. It has no setter, so OnLayoutChanged raises its
        /// change notification.
        /// </summary>
        public int Total
        {
            get { return Model.GetTotalGuestsCount(); }
        }

        /// <summary>
        /// The guest count multiplied by the model's normalized room count. For example, 3 guests
        /// and a normalized count of 2 give 6.
        /// </summary>
        public int TotalWithRooms
        {
            get { return Model.GetTotalGuestsCount()*Model.NormalizedRoomCount; }
        }

        public int AdultCount
        {
            get { return Model.AdultCount; }
            set
            {
                if (Model.AdultCount != value)
                {
                    Model.AdultCount = value;
                    OnPropertyChanged("AdultCount");
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Resolved through the localizer on every read instead of being cached.
        /// </summary>
        public string AdultName
        {
            get { return "LayoutViewModel_AdultName_Adult".Loc(); }
        }

        public bool Child1Enabled
        {
            get { return _child1Enabled; }
        }

        public string Child1Name
        {
            get { return _child1Name; }
        }

        public bool Child2Enabled
        {
            get { return _child2Enabled; }
        }

        public string Child2Name
        {
            get { return _child2Name; }
        }

        public bool Child3Enabled
        {
            get { return _child3Enabled; }
        }

        public bool Child4Enabled
        {
            get { return _child4Enabled; }
        }

        public bool Child5Enabled
        {
            get { return _child5Enabled; }
        }

        public string Child3Name
        {
            get { return _child3Name; }
        }

        public string Child4Name
        {
            get { return _child4Name; }
        }

        public string Child5Name
        {
            get { return _child5Name; }
        }

        /// <summary>
        /// Copies each existing child view model's count into the model through the setters. Only
        /// categories whose count actually differs raise notifications, and each of those calls
        /// OnLayoutChanged separately. A missing child view model leaves its model count untouched.
        /// </summary>
        public void UpdateChildsCounts()
        {
            if (_child1ViewModel != null)
                Child1Count = _child1ViewModel.Count;
            if (_child2ViewModel != null)
                Child2Count = _child2ViewModel.Count;
            if (_child3ViewModel != null)
                Child3Count = _child3ViewModel.Count;
            if (_child4ViewModel != null)
                Child4Count = _child4ViewModel.Count;
            if (_child5ViewModel != null)
                Child5Count = _child5ViewModel.Count;
        }

        /// <summary>
        /// Works in the opposite direction to UpdateChildsCounts, from model to view models. It is
        /// needed after code writes Model directly, or the child editors would keep showing stale
        /// counts.
        /// </summary>
        private void ResetChildsCounts()
        {
            _child1ViewModel?.ResetCount(Model.Child1Count);
            _child2ViewModel?.ResetCount(Model.Child2Count);
            _child3ViewModel?.ResetCount(Model.Child3Count);
            _child4ViewModel?.ResetCount(Model.Child4Count);
            _child5ViewModel?.ResetCount(Model.Child5Count);
        }

        /// <summary>
        /// Same write-if-different pattern as AdultCount. The other four child counts follow it
        /// too.
        /// </summary>
        public int Child1Count
        {
            get { return Model.Child1Count; }
            set
            {
                if (Model.Child1Count != value)
                {
                    Model.Child1Count = value;
                    OnPropertyChanged("Child1Count");
                    OnLayoutChanged();
                }
            }
        }

        public int Child2Count
        {
            get { return Model.Child2Count; }
            set
            {
                if (Model.Child2Count != value)
                {
                    Model.Child2Count = value;
                    OnPropertyChanged("Child2Count");
                    OnLayoutChanged();
                }
            }
        }

        public int Child3Count
        {
            get { return Model.Child3Count; }
            set
            {
                if (Model.Child3Count != value)
                {
                    Model.Child3Count = value;
                    OnPropertyChanged("Child3Count");
                    OnLayoutChanged();
                }
            }
        }

        public int Child4Count
        {
            get { return Model.Child4Count; }
            set
            {
                if (Model.Child4Count != value)
                {
                    Model.Child4Count = value;
                    OnPropertyChanged("Child4Count");
                    OnLayoutChanged();
                }
            }
        }

        public int Child5Count
        {
            get { return Model.Child5Count; }
            set
            {
                if (Model.Child5Count != value)
                {
                    Model.Child5Count = value;
                    OnPropertyChanged("Child5Count");
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Built on first access from the child view models that exist, ordered by SortOrder. For
        /// example, Child1 with SortOrder 3 and Child2 with SortOrder 1 give the list [Child2,
        /// Child1].
        /// </summary>
        public List<ChildClassViewModel> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new List<ChildClassViewModel>();
                    if (_child1ViewModel != null)
                    {
                        _children.Add(_child1ViewModel);
                    }

                    if (_child2ViewModel != null)
                    {
                        _children.Add(_child2ViewModel);
                    }

                    if (_child3ViewModel != null)
                    {
                        _children.Add(_child3ViewModel);
                    }

                    if (_child4ViewModel != null)
                    {
                        _children.Add(_child4ViewModel);
                    }

                    if (_child5ViewModel != null)
                    {
                        _children.Add(_child5ViewModel);
                    }

                    // OrderBy is a stable sort, so classes with equal SortOrder keep their Child1
                    // to Child5 order.
                    _children = new List<ChildClassViewModel>(_children.OrderBy(cl => cl.SortOrder));
                }
                
                return _children;
            }
        }

        /// <summary>
        /// The attribute lists the properties whose changes DisplayName depends on. RoomCount and
        /// PutOnExtraBed are not among them.
        /// </summary>
        [UiAspect, AffectedByProperties("AdultCount", "Child1Count", "Child2Count", "Child3Count", "Child4Count", "Child5Count", "Undefined")]
        public string DisplayName
        {
            get 
            {
                // An undefined layout is shown as the model's own text in parentheses. Otherwise
                // the full representation is built against the current guest class list.
                if (Undefined)
                    return $"({Model})";
                else
                    return Model.GetStringRepresentation(true, Dictionaries.GuestClass.Select(gc => gc.Model).ToList());
            }
        }

        /// <summary>
        /// Matches the defined branch of DisplayName but ignores the Undefined flag.
        /// </summary>
        public override string ToString()
        {
            return Model.GetStringRepresentation(true, Dictionaries.GuestClass.Select(gc => gc.Model).ToList());
        }

        #endregion Model wrappers

        /// <summary>
        /// The owner callback runs before Total and TotalWithRooms are re-announced.
        /// </summary>
        private void OnLayoutChanged()
        {
            _layoutChanged?.Invoke();
            OnPropertyChanged("TotalWithRooms");
            OnPropertyChanged("Total");
        }

        public IList<KeyValuePair<GuestClassType, string>> GuestClassTypes
        {
            get { return _guestClassTypes ?? (_guestClassTypes = GetClassTypes().ToList()); }
        }

        /// <summary>
        /// Adult always comes first. Enabled child classes follow in fixed Child1 to Child5 order,
        /// not by SortOrder as in Children.
        /// </summary>
        private IEnumerable<KeyValuePair<GuestClassType, string>> GetClassTypes()
        {
            yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Adult, AdultName);
            if (Child1Enabled)
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Child1, Child1Name);
            if (Child2Enabled)
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Child2, Child2Name);
            if (Child3Enabled)
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Child3, Child3Name);
            if (Child4Enabled)
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Child4, Child4Name);
            if (Child5Enabled)
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Child5, Child5Name);
        }

        /// <summary>
        /// Returns the first category with a positive count, checking Adult and then Child1 to
        /// Child4. For example, 0 adults and 2 of Child3 gives Child3. If every count is zero, it
        /// returns Child5, whether or not that class is enabled.
        /// </summary>
        public GuestClassType SelectedGuestClassType
        {
            get
            {
                if(Model.AdultCount > 0)
                    return GuestClassType.Adult;
                if (Model.Child1Count > 0)
                    return GuestClassType.Child1;
                if (Model.Child2Count > 0)
                    return GuestClassType.Child2;
                if (Model.Child3Count > 0)
                    return GuestClassType.Child3;
                if (Model.Child4Count > 0)
                    return GuestClassType.Child4;
                return GuestClassType.Child5;
            }
            set
            {
                // All counts are cleared and the chosen category is set to exactly one guest. The
                // individual count setters are not used, so every property and child count view
                // model is refreshed here.
                Model.SetValues(0,0,0,0,0,0);
                Model.SetCountByGuestClass(value, 1);
                RaiseAllPropertiesChanged();
                ResetChildsCounts();
                OnLayoutChanged();
                // The guest class is looked up by code. When its DoSettleOnMainPlace is false,
                // editing is locked and the extra bed is forced on, which runs OnLayoutChanged a
                // second time. When it is true, PutOnExtraBed keeps its previous value.
                var guestClass = GetGuestClassByType(value);
                if (guestClass != null)
                {
                    CanEditExtraBed = guestClass.Model.DoSettleOnMainPlace;
                    if (!CanEditExtraBed)
                    {
                        PutOnExtraBed = true;
                    }
                }
                else
                {
                    CanEditExtraBed = true;
                }
            }
        }

        /// <summary>
        /// AdultCount is raised before the bound is stored, even when MinAdults itself does not
        /// change. For example, AdultCount 1 with MinAdults set to 2 becomes 2. Lowering the bound
        /// never lowers AdultCount.
        /// </summary>
        [UiAspect]
        public int MinAdults
        {
            get { return _minAdults; }
            set
            {
                if (AdultCount < value)
                {
                    AdultCount = value;
                }

                if (_minAdults != value)
                {
                    _minAdults = value;
                    OnPropertyChanged("MinAdults");
                }
            }
        }

        /// <summary>
        /// Clamping happens only when the bound actually changes. For example, AdultCount 4 with
        /// MaxAdults set to 2 becomes 2. Neither setter checks that MinAdults is at most MaxAdults.
        /// </summary>
        [UiAspect]
        public int? MaxAdults
        {
            get { return _maxAdults; }
            set
            {
                if (_maxAdults != value)
                {
                    if (value.HasValue && AdultCount > value)
                    {
                        AdultCount = value.Value;
                    }    

                    _maxAdults = value;
                    OnPropertyChanged("MaxAdults");
                }
            }
        }

        /// <summary>
        /// Unlike the constructor, this matches entries by Code, not by GuestClassType. It returns
        /// null when no entry matches and throws for enum values outside Adult to Child5.
        /// </summary>
        private GuestClassViewModel GetGuestClassByType(GuestClassType type)
        {
            var gcs = Dictionaries.GuestClass.ToList();
            switch (type)
            {
                case GuestClassType.Adult:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Adults);
                case GuestClassType.Child1:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child1);
                case GuestClassType.Child2:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child2);
                case GuestClassType.Child3:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child3);
                case GuestClassType.Child4:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child4);
                case GuestClassType.Child5:
                    return gcs.FirstOrDefault(gc => gc.Code == (string)(EntityEnum<GuestClass.Kind>)GuestClass.Kind.Child5);
                default:
                    throw new ArgumentException("Unknown guest class type " + type, nameof(type));
            }
        }
        
        [AffectedByProperties(nameof(RoomCount))]
        public string RoomsCountStr
        {
            get
            {
                // A null RoomCount is formatted as 1. NumbersFormatter picks among the three
                // localized noun forms by number.
                return NumbersFormatter.GetNumberFormattedNoun(RoomCount ?? 1, " room".Loc(), " rooms".Loc(), " roomsMore5".Loc(), true);
            }
        }

        [ChildViewModel]
        public string Value
        {
            // Uses the false form of the representation, while DisplayName uses true. The setter
            // below parses plus-separated counts.
            get { return Model.GetStringRepresentation(false, Dictionaries.GuestClass.Select(g => g.Model).ToList()); }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Every part is parsed before Model is touched, so a non-numeric part throws
                    // FormatException and leaves the model unchanged. For "2+1+3", adults become
                    // 2. Element 1 (count 1) goes to the GuestClassType with numeric value 2, and
                    // element 2 (count 3) to the value 3.
                    var counts = value.Split('+').Select(int.Parse).ToArray();
                    Model.SetValues(counts[0], 0, 0, 0, 0, 0);
                    if (counts.Length > 1)
                    {
                        for (int i = 1; i < counts.Length; i++)
                        {
                            Model.SetCountByGuestClass((GuestClassType) (i + 1), counts[i]);
                        }
                    }

                    // The counts were set on Model directly, bypassing the property setters, so
                    // every property and child count view model has to be refreshed here.
                    RaiseAllPropertiesChanged();
                    ResetChildsCounts();
                    OnLayoutChanged();
                }

                // Raised even for null or empty input, which leaves the model unchanged, so a
                // bound control re-reads the current value.
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
