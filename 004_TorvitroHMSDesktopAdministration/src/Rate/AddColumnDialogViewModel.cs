/*
 * Backs a modal dialog that picks a guest class and a guest-count range for a new matrix column of
 * a rate variant. The choice list comes from the property's guest classes. The lower count bound
 * continues after the highest upper bound already used by the variant's columns of the same class.
 * On Apply the dialog hands itself to a caller-supplied callback and closes only if that callback
 * returns true; Cancel closes without calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class AddColumnDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        /// <summary>
        /// Called with this dialog when Apply is chosen; a false return keeps the dialog open so
        /// the user can correct the input.
        /// </summary>
        private readonly Func<AddColumnDialogViewModel, bool> _applyAction;

        /// <summary>
        /// Gives access to the property's guest classes and to the variant's existing matrix
        /// columns, which set the lower guest-count bound.
        /// </summary>
        private readonly RateVariantViewModel _rateVariant;

        private GuestClassType _selectedGuestClass;
        /// <summary>
        /// Backing value for the upper bound; the getter may raise it to the lower bound.
        /// </summary>
        private int _applicableGuestCountTo;

        public AddColumnDialogViewModel(RateVariantViewModel rateVariant, Func<AddColumnDialogViewModel, bool> applyAction)
            : base("Adding the column".Loc())
        {
            WithButton("Apply".Loc(), true, CommandKind.Default, false, true);
            WithButton("CmdCancel".Loc(), false, CommandKind.Cancel);

            _rateVariant = rateVariant;
            _applyAction = applyAction;
        }

        /// <summary>
        /// Built by an iterator, so the property's guest classes are read again on each
        /// enumeration. Adults and children on the main bed are always listed. Each of the six
        /// children-with-service classes adds its main-place counterpart only when the property has
        /// such a class and it is active. That entry is labelled with the class's name and a
        /// localized suffix.
        /// </summary>
        public IEnumerable<KeyValuePair<GuestClassType, string>> AvailableClasses
        {
            get
            {
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.Adults, "Взрослые".Loc());
                yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenOnMainPlace, "Children on the main bed".Loc());
                var guestClass19 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWith4Service);
                if (guestClass19 != null && guestClass19.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWith4MainPlaceService, guestClass19.Name + " " + "(main)".Loc());
                }
                var guestClass18 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWith3Service);
                if (guestClass18 != null && guestClass18.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWith3MainPlaceService, guestClass18.Name + " " + "(main)".Loc());
                }
                var guestClass17 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWith2Service);
                if (guestClass17 != null && guestClass17.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWith2MainPlaceService, guestClass17.Name + " " + "(main)".Loc());
                }
                var guestClass16 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWith1Service);
                if (guestClass16 != null && guestClass16.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWith1MainPlaceService, guestClass16.Name + " " + "(main)".Loc());
                }
                var guestClass15 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWithNoService);
                if (guestClass15 != null && guestClass15.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWithNoMainPlaceService, guestClass15.Name + " " + "(main)".Loc());
                }
                var guestClass14 = _rateVariant.Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == GuestClassType.ChildrenWithUndefinedService);
                if (guestClass14 != null && guestClass14.IsActive)
                {
                    yield return new KeyValuePair<GuestClassType, string>(GuestClassType.ChildrenWithUndefinedMainPlaceService, guestClass14.Name + " " + "(main)".Loc());
                }
            }
        }

        public GuestClassType SelectedGuestClass
        {
            get { return _selectedGuestClass; }
            // The count bounds and AllowChangeGuests are all derived from the selection, so their
            // change notices are raised here too and bindings reread them.
            set
            {
                _selectedGuestClass = value;
                OnPropertyChanged("SelectedGuestClass");
                OnPropertyChanged("ApplicableGuestCountFrom");
                OnPropertyChanged("ApplicableGuestCountTo");
                OnPropertyChanged("AllowChangeGuests");
            }
        }

        public int ApplicableGuestCountFrom
        {
            get
            {
                // Classes without a count range get 0 for both bounds.
                if (!AllowChangeGuests)
                {
                    return 0;
                }

                var list = _rateVariant.MatrixColumns.Where(a => a.GuestClass == SelectedGuestClass).ToList();

                if (list.Any())
                {
                    // Example: existing columns of this class with upper bounds 1 and 3 give 4;
                    // with no such column the range starts at 0.
                    return list.Max(a => a.ApplicableGuestCountTo) + 1;
                }

                return 0;
            }
        }


        [AffectedByProperties("SelectedGuestClass")]
        public int ApplicableGuestCountTo
        {
            get
            {
                if (!AllowChangeGuests)
                {
                    return 0;
                }

                // Keeps the range non-empty: a stored 2 with a lower bound of 4 is raised, stored
                // and returned as 4. No change notice is raised for this adjustment.
                if (_applicableGuestCountTo < ApplicableGuestCountFrom)
                {
                    _applicableGuestCountTo = ApplicableGuestCountFrom;
                }

                return _applicableGuestCountTo;
            }
            set
            {
                _applicableGuestCountTo = value;
                OnPropertyChanged("ApplicableGuestCountTo");
            }
        }

        [AffectedByProperties("SelectedGuestClass")]
        public bool AllowChangeGuests
        {
            get
            {
                // A range applies to adults, to children on the main bed and to the types
                // GuestClass.IsSpecifiedChildrenOnMainPlace accepts.
                return GuestClass.IsSpecifiedChildrenOnMainPlace(SelectedGuestClass) ||
                       SelectedGuestClass == GuestClassType.ChildrenOnMainPlace ||
                       SelectedGuestClass == GuestClassType.Adults;
            }
        }

        protected override void CmdCloseDialogExecute(bool? result)
        {
            if (result == true)
            {
                // Only a true result runs the callback; when it returns false the base close is
                // skipped and the dialog stays open. False and null results close directly.
                if (!_applyAction(this))
                {
                    return;
                }
            }
            base.CmdCloseDialogExecute(result);
        }
    }
}
