/*
 * Backs a modal dialog for picking one rate-variant matrix column to delete. The columns offered
 * come from the variant's own columns, filtered and given single-line labels, and the user's
 * choice is held in SelectedMatrixColumn. On a true result, the caller's callback receives the
 * whole dialog and decides whether it closes: if the callback returns false, the dialog stays
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate {
    public class DeleteColumnDialogViewModel : BaseModalDialogViewModel<bool?> {
        private readonly Func<DeleteColumnDialogViewModel, bool> _applyAction;
        private readonly RateVariantViewModel _rateVariant;
        private RateVariantMatrixColumnViewModel _selectedMatrixColumn;
        private readonly GuestClassType[] _childrensOnMainPlace;

        public DeleteColumnDialogViewModel(RateVariantViewModel rateVariant, Func<DeleteColumnDialogViewModel, bool> applyAction)
            : base("Deleting the column".Loc())
        {
            WithButton("Apply".Loc(), true, CommandKind.Default, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel);

            _rateVariant = rateVariant;
            _applyAction = applyAction;
            // Child columns on the main bed take no guests of their own, so they are offered too.
            _childrensOnMainPlace = new[]
            {
                GuestClassType.ChildrenOnMainPlace,
                GuestClassType.ChildrenWithNoMainPlaceService,
                GuestClassType.ChildrenWith1MainPlaceService,
                GuestClassType.ChildrenWith2MainPlaceService,
                GuestClassType.ChildrenWith3MainPlaceService,
                GuestClassType.ChildrenWith4MainPlaceService,
                GuestClassType.ChildrenWithUndefinedMainPlaceService
            };
        }

        /// <summary>
        /// A column is offered when it admits at least one guest, or when its guest class is one of
        /// the child classes listed in the constructor, even if its lower bound is zero. Line
        /// breaks are stripped from display names, so "Adult\nDouble" becomes "AdultDouble".
        /// </summary>
        public IEnumerable<KeyValuePair<RateVariantMatrixColumnViewModel, string>> AvailableColumns => from x in _rateVariant.MatrixColumns
                                                                                                       where x.ApplicableGuestCountFrom > 0 || _childrensOnMainPlace.Contains(x.GuestClass)
                                                                                                       select new KeyValuePair<RateVariantMatrixColumnViewModel, string>(x, x.DisplayName.Replace("\n", ""));

        public RateVariantMatrixColumnViewModel SelectedMatrixColumn
        {
            get { return _selectedMatrixColumn; }
            set {
                _selectedMatrixColumn = value;
                OnPropertyChanged("SelectedMatrixColumn");
            }
        }

        protected override void CmdCloseDialogExecute(bool? result) {
            // Only a true result runs the callback. A false or null result, or a callback that
            // returns true, goes on to the base close.
            if (result == true && !_applyAction(this)) {
                return;
            }
            base.CmdCloseDialogExecute(result);
        }
    }
}
