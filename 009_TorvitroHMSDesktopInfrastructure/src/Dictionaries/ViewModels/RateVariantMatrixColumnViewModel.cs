/*
 * Wraps one column of a rate variant price matrix, where a column is a guest class plus a range of
 * guest counts. The setters write straight into the wrapped model and raise change notifications.
 * SortOrder ranks columns by the guest class's position in the dictionary's guest class list.
 * DisplayName builds a two-line label from the current property's guest class names. Both fold
 * each "with place" child class onto its plain child class, so the two variants share a sort block
 * and a name.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class RateVariantMatrixColumnViewModel : ContextAwareViewModel<RateVariantMatrixColumn>, IHasDisplayName
    {
        public RateVariantMatrixColumnViewModel(RateVariantMatrixColumn model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        public long Id
        {
            get { return Model.Id; }
        }

        public GuestClassType GuestClass
        {
            get { return Model.GuestClass; }
            set
            {
                Model.GuestClass = value; OnPropertyChanged("GuestClass");
            }
        }

        public int ApplicableGuestCountFrom
        {
            get { return Model.ApplicableGuestCountFrom; }
            set
            {
                Model.ApplicableGuestCountFrom = value;
                OnPropertyChanged("ApplicableGuestCountFrom");
            }
        }

        public int ApplicableGuestCountTo
        {
            get { return Model.ApplicableGuestCountTo; }
            set
            {
                // Unlike the other setters, an unchanged value returns early here, so no
                // notification is raised.
                if (Model.ApplicableGuestCountTo == value)
                    return;
                Model.ApplicableGuestCountTo = value;
                OnPropertyChanged("ApplicableGuestCountTo");
            }
        }

        public int SortOrder
        {
            // The guest class block times 1000, plus the lower count, with a lower count of 0
            // (shown as "each") placed at 100, after explicit counts up to 99. Example: a class at
            // position 2 in the sorted list with From 3 gives 2003, and with From 0 it gives 2100;
            // Male and Female get block 0, so they sort before child columns.
            get { return GetMultiplierGuestClass()*1000 + (ApplicableGuestCountFrom == 0 ? 100 : ApplicableGuestCountFrom); }
        }

        /// <summary>
        /// Returns the 1-based position of the column's guest class in the guest class dictionary
        /// ordered by its SortOrder. Male, Female and any value that no case matches keep 0.
        /// </summary>
        private int GetMultiplierGuestClass()
        {
            var guestClasses = Dictionaries.GuestClass.OrderBy(g => g.SortOrder).ToList();

            int getMultiplier(GuestClassType guestClassType)
            { return guestClasses.IndexOf(guestClasses.FirstOrDefault(g => g.GuestClassType == guestClassType)) + 1; }

            var multiplier = 0;
            switch (GuestClass)
            {
                case GuestClassType.ChildrenBoyTeen13:
                    multiplier = getMultiplier(GuestClassType.ChildrenBoyTeen13);
                    break;
                case GuestClassType.ChildrenGirlTeen13:
                    multiplier = getMultiplier(GuestClassType.ChildrenGirlTeen13);
                    break;
                case GuestClassType.ChildrenMaleChild2To6:
                    multiplier = getMultiplier(GuestClassType.ChildrenMaleChild2To6);
                    break;
                case GuestClassType.ChildrenFemaleChild2To6:
                    multiplier = getMultiplier(GuestClassType.ChildrenFemaleChild2To6);
                    break;
                case GuestClassType.ChildrenBoy0To2:
                    multiplier = getMultiplier(GuestClassType.ChildrenBoy0To2);
                    break;
                // The "with place" variants take their plain class's position, so both fall in the
                // same thousand block and are ordered there by guest count.
                case GuestClassType.ChildrenBoysWithPlaceTeen6To13:
                    multiplier = getMultiplier(GuestClassType.ChildrenBoyTeen13);
                    break;
                case GuestClassType.ChildrenGirlsWithPlaceTeen6To13:
                    multiplier = getMultiplier(GuestClassType.ChildrenGirlTeen13);
                    break;
                case GuestClassType.ChildrenMaleWithPlaceChild2To6:
                    multiplier = getMultiplier(GuestClassType.ChildrenMaleChild2To6);
                    break;
                case GuestClassType.ChildrenFemaleWithPlaceChild2To6:
                    multiplier = getMultiplier(GuestClassType.ChildrenFemaleChild2To6);
                    break;
                case GuestClassType.ChildrenBoyWithPlace0To2:
                    multiplier = getMultiplier(GuestClassType.ChildrenBoy0To2);
                    break;
                case GuestClassType.Male:
                case GuestClassType.Female:
                    break;
            }
            return multiplier;
        }

        public string DisplayName
        {
            get
            {
                // Single throws if the type dictionary has no entry, or more than one, for this
                // guest class.
                var name = Dictionaries.GuestClassType.Single(a => a.Key == GuestClass).Value;

                // A guest class name configured on the current property overrides the dictionary
                // name. The lookup uses the plain class, so "with place" variants are named after
                // their plain class.
                var menOnMainPlace = Context.CurrentProperty.GuestClasses.FirstOrDefault(a => a.GuestClassType == MapChildrenOnMainPlaceToChildren(GuestClass));

                if (menOnMainPlace != null)
                    name = menOnMainPlace.Name;

                var displayName = name + " ";
                if (HMS.Entities.Dictionaries.GuestClass.IsSpecifiedChildrenOnMainPlace(GuestClass))
                {
                    displayName += "(main)".Loc();
                }

                // Equal bounds show a single count, e.g. From 2, To 2 gives "per 2"; a range such
                // as 1 to 3 gives "per 1-3". A lower bound of 0 prints the localized "each" in
                // both forms.
                if (ApplicableGuestCountFrom == ApplicableGuestCountTo)
                {
                    displayName += "\n" + "per".Loc() + " " + (ApplicableGuestCountFrom == 0 ? "each".Loc() : ApplicableGuestCountFrom.ToString());
                }
                else
                {
                    displayName += $"\n{"per".Loc()} {(ApplicableGuestCountFrom == 0 ? "each".Loc() : ApplicableGuestCountFrom.ToString())}-{ApplicableGuestCountTo}";
                }
                return displayName;
            }
        }

        /// <summary>
        /// Folds each of the five "with place" child classes onto its plain child class and returns
        /// every other value unchanged; this is the same pairing GetMultiplierGuestClass applies.
        /// </summary>
        public GuestClassType MapChildrenOnMainPlaceToChildren(GuestClassType guestClass)
        {
            switch (guestClass)
            {
                case GuestClassType.ChildrenBoysWithPlaceTeen6To13:
                    return GuestClassType.ChildrenBoyTeen13;
                case GuestClassType.ChildrenGirlsWithPlaceTeen6To13:
                    return GuestClassType.ChildrenGirlTeen13;
                case GuestClassType.ChildrenMaleWithPlaceChild2To6:
                    return GuestClassType.ChildrenMaleChild2To6;
                case GuestClassType.ChildrenFemaleWithPlaceChild2To6:
                    return GuestClassType.ChildrenFemaleChild2To6;
                case GuestClassType.ChildrenBoyWithPlace0To2:
                    return GuestClassType.ChildrenBoy0To2;
                default: return guestClass;
            }

        }
    }
}
