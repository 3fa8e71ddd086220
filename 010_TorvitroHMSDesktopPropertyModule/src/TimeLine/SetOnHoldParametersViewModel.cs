/*
 * Model for a modal dialog that puts the selected rooms on hold or takes them off hold. The
 * constructor takes the direction and the comment from the given RoomStateRequest. Picking an
 * entry from States sets IsHolded and the dialog title. Apply writes IsHolded and Comment back
 * into that same request and then calls onApplied. Cancel leaves the request unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {

    public class SetOnHoldParametersViewModel : BaseModalDialogViewModel<bool?> {
        /// <summary>
        /// These localized texts serve both as dialog titles and as the keys of States.
        /// </summary>
        private static string _putOnHoldText = "Put on hold".Loc();
        private static string _takeOffHoldText = "Take off hold".Loc();

        private readonly DictionaryRegistry _dictionaryRegistry;
        private readonly System.Action<SetOnHoldParametersViewModel> _onApplied;
        private readonly ViewModelContext _context;

        public SetOnHoldParametersViewModel(DictionaryRegistry dictionaryRegistry, System.Action<SetOnHoldParametersViewModel> onApplied, List<string> selectedRooms, RoomStateRequest request, ViewModelContext context)
            : base(request.IsHolded == true ? _putOnHoldText : _takeOffHoldText) {
            _dictionaryRegistry = dictionaryRegistry;
            _onApplied = onApplied;
            _context = context;
            SelectedRooms = selectedRooms;
            Request = request;
            // The dialog opens on the direction and comment the caller put into the request.
            SelectedState = States.First(s => s.Value == (request.IsHolded == true));
            Comment = request.CurrentHoldStatusComment;

            // Apply submits and Cancel cancels; only a true result writes the values back.
            WithButton(SimpleLocalizerMixin.Loc("Apply"), true, CommandKind.Submit, false, true);
            WithButton(SimpleLocalizerMixin.Loc("Cancel"), false, CommandKind.Cancel, true, false);
        }

        public RoomStateRequest Request { get; set; }
        public List<string> SelectedRooms { get; set; }
        /// <summary>
        /// The room list is shown only when more than one room is selected; a null list or a single
        /// room hides it.
        /// </summary>
        public bool SelectedRoomsVisible => SelectedRooms != null && SelectedRooms.Count > 1;

        protected override void CmdCloseDialogExecute(bool? result) {
            // The request is updated before onApplied runs, so the callback reads the chosen
            // values.
            if (result == true) {
                Request.IsHolded = IsHolded;
                Request.CurrentHoldStatusComment = Comment;
                _onApplied?.Invoke(this);
            }
            base.CmdCloseDialogExecute(result);
        }
        private bool? _isHolded;
        public bool? IsHolded {
            get { return _isHolded; }
            set { if (_isHolded == value) return; _isHolded = value; OnPropertyChanged(nameof(IsHolded)); }
        }

        private string _comment;
        public string Comment { get { return _comment; } set { if (_comment == value)return; _comment = value; OnPropertyChanged(nameof(Comment)); } }


        //Must be dictionary here to properly bind to it
        private KeyValuePair<string, bool> _selectedState;
        public KeyValuePair<string, bool> SelectedState {
            get { return _selectedState; }
            set {
                // States are compared by key only. A default pair has a null key, so the
                // assignment in the constructor always sets IsHolded and Title.
                if (_selectedState.Key == value.Key)
                    return;
                IsHolded = value.Value; Title = value.Key;
                _selectedState = value;
                OnPropertyChanged(nameof(SelectedState));
            }
        }


        private Dictionary<string, bool> _states;
        public Dictionary<string, bool> States {
            get {
                // Built once, on first access. Because its two values differ, the constructor's
                // First finds exactly one match.
                return _states ?? (_states = new Dictionary<string, bool>
                {
                   { _putOnHoldText, true },
                   { _takeOffHoldText, false }
                });
            }
        }
    }
}
