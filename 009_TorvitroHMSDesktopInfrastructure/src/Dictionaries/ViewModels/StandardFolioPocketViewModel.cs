/*
 * A view model for a standard folio pocket dictionary entry. Most properties write straight
 * through to the entity. Applicable folio types are stored as one comma-separated string and also
 * exposed as a list of boxed integers for list editors. Choosing a payer outside Travel and
 * Deposit forces RequireZeroBalanceOnClose on. For Travel and Deposit,
 * CanEditRequireZeroBalanceOnClose lets the user change the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class StandardFolioPocketViewModel : PropertySpecificDictionaryViewModel<StandardFolioPocket>
    {
        public bool IsNonCashTransfer
        {
            get { return Model.IsNonCashTransfer; }
            set
            {
                Model.IsNonCashTransfer = value;
                OnPropertyChanged(() => IsNonCashTransfer);
            }
        }

        public List<object> ApplicableFolioTypesArray
        {
            get
            {
                // Each comma-separated part is parsed as a FolioType by Enum.Parse, which accepts
                // a member name or a numeric string, and is then converted to its integer value.
                // For example, "1,3" becomes a list of 1 and 3. A null or empty string gives an
                // empty list.
                return !string.IsNullOrEmpty(ApplicableFolioTypes)
                    ? ApplicableFolioTypes.Split(new[] { ',' })
                        .Select(s => (int)Enum.Parse(typeof(FolioType), s))
                        .Cast<object>()
                        .ToList()
                    : new List<object>();
            }
            set
            {
                // Joins each element's ToString with commas, so boxed integers round-trip as
                // numeric text that the getter can parse again. A null list stores null.
                ApplicableFolioTypes = value == null ? null : string.Join(",", value.Select(v => v.ToString()));
                OnPropertyChanged(() => ApplicableFolioTypesArray);
            }
        }

        public string ApplicableFolioTypes
        {
            get { return Model.ApplicableFolioTypes; }
            set
            {
                Model.ApplicableFolioTypes = value;
                OnPropertyChanged(() => ApplicableFolioTypes);
            }
        }

        public bool IsPrintingByDefault
        {
            get { return Model.IsPrintingByDefault; }
            set
            {
                Model.IsPrintingByDefault = value;
                OnPropertyChanged(() => IsPrintingByDefault);
            }
        }

        public bool RequireZeroBalanceOnClose
        {
            get { return Model.RequireZeroBalanceOnClose; }
            set
            {
                if (Model.RequireZeroBalanceOnClose == value)
                    return;
                Model.RequireZeroBalanceOnClose = value;
                OnPropertyChanged(() => RequireZeroBalanceOnClose);
            }
        }

        public StandardFolioPocketPayer FolioPocketPayer
        {
            get { return Model.FolioPocketPayer; }
            set
            {
                Model.FolioPocketPayer = value;
                // For any payer outside the list, the zero-balance requirement is switched on
                // through its own setter, which also raises its notification. Switching back to
                // Travel or Deposit leaves the flag as it was.
                if (!PocketPayersNotRequireZeroBalabce.Contains(value))
                    RequireZeroBalanceOnClose = true;
                OnPropertyChanged(() => FolioPocketPayer);
            }
        }

        /// <summary>
        /// The only payers for which the zero-balance requirement is optional and editable.
        /// </summary>
        private static readonly StandardFolioPocketPayer[] PocketPayersNotRequireZeroBalabce =
            new []
        {
            StandardFolioPocketPayer.Travel,
            StandardFolioPocketPayer.Deposit
        };

        [AffectedByProperties("FolioPocketPayer")]
        public bool CanEditRequireZeroBalanceOnClose
        {
            get
            {
                // True only for Travel or Deposit. The attribute ties its notification to
                // FolioPocketPayer changes.
                return PocketPayersNotRequireZeroBalabce.Contains(FolioPocketPayer);
            }
        } 

        public StandardFolioPocketViewModel(StandardFolioPocket model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
