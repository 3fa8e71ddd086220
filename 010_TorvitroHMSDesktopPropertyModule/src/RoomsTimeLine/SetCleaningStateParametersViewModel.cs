/*
 * Drives a modal dialog where the user picks a cleaning status and an optional cleaning type for
 * one or more rooms. The dialog has Apply and Cancel buttons. Only a true close result runs the
 * onApplied callback, which receives this view model so it can read the chosen values before the
 * base class closes the dialog. The status and type setters keep each other consistent: clearing
 * the status clears the type, and picking a type moves the status to Dirty unless it is already
 * Dirty or Inspection.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine
{
    public class SetCleaningStateParametersViewModel
        : BaseModalDialogViewModel<bool?>
    {
        private CleaningStatus _selectedCleaningStatus;
        public DictionaryRegistry Dictionaries { get; }
        public List<string> SelectedRooms { get; }
        /// <summary>
        /// The room list shows only when the caller asked for it and more than one room is
        /// selected. A single room or a null list hides it.
        /// </summary>
        public bool SelectedRoomsVisible { get { return _selectedRoomsVisible && SelectedRooms != null && SelectedRooms.Count > 1; } }

        private readonly ViewModelContext _context;
        private readonly bool _selectedRoomsVisible;
        private readonly List<long> _availableCleaningsTypeIds;
        private readonly Action<SetCleaningStateParametersViewModel> _onApplied;

        private CleaningTypeViewModel _selectedCleaningType;
        public IEnumerable<CleaningTypeViewModel> AvailableCleaningsTypes
        {
            get
            {
                // Filtered on every read against the allowed id list passed in by the caller.
                return Dictionaries.CleaningType.Where(x =>
                    _availableCleaningsTypeIds.Contains(x.Model.Id));
            }
        }


        public SetCleaningStateParametersViewModel(DictionaryRegistry dictionaryRegistry, Action<SetCleaningStateParametersViewModel> onApplied, List<long> availableCleaningsTypeIds, List<string> selectedRooms, ViewModelContext context, bool selectedRoomsVisible = false)
            : base(SimpleLocalizerMixin.Loc("SetCleaningStateParametersViewModel_SetCleaningStateParametersViewModel_СостояниеУборки"))
        {
            Dictionaries = dictionaryRegistry;
            SelectedRooms = selectedRooms;
            _onApplied = onApplied;
            _availableCleaningsTypeIds = availableCleaningsTypeIds;

            WithButton(SimpleLocalizerMixin.Loc("Apply"), true, CommandKind.Submit, false, true);
            WithButton(SimpleLocalizerMixin.Loc("Cancel"), false, CommandKind.Cancel, true, false);
            _context = context;
            _selectedRoomsVisible = selectedRoomsVisible;
        }

        public CleaningStatus SelectedCleaningStatus
        {
            get { return _selectedCleaningStatus; }
            set
            {
                if (_selectedCleaningStatus == value) return;
                _selectedCleaningStatus = value;

                // Clearing the status also clears the type, so no type stays selected without a
                // status.
                if (value == null) SelectedCleaningType = null;

                OnPropertyChanged();
            }
        }

        public CleaningTypeViewModel SelectedCleaningType
        {
            get { return _selectedCleaningType; }
            set
            {
                if (_selectedCleaningType == value)
                {
                    return;
                }

                _selectedCleaningType = value;

                // A type needs a status of Dirty or Inspection. Any other status, including none,
                // is replaced by Dirty, which raises its own change before this property's.
                if (value != null &&
                    _selectedCleaningStatus != CleaningStatus.Inspection &&
                    _selectedCleaningStatus != CleaningStatus.Dirty)
                {
                    SelectedCleaningStatus = CleaningStatus.Dirty;
                }
                OnPropertyChanged();
            }
        }

        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true)
            {
                // The callback runs before the base close logic.
                _onApplied?.Invoke(this);
            }
            base.CmdCloseDialogExecute(result);
        }
    }
}
