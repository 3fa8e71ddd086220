/*
 * Wraps a Contract entity for editing. Each setter writes through to the model and raises a
 * notification only when the value actually changes, so assigning the same value again is a no-op.
 * The date range properties read and write Model.Range, so that object must exist; new contracts
 * get an empty OpenDateRange when they are added. Rate and RateId both edit Model.RateId, but each
 * raises a notification only for its own name.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Contracts {

    public class ContractViewModel : ContextAwareViewModel<Contract> {

        public ContractViewModel(Contract model, ViewModelContext context)
            : base(context) {
            UpdateModel(model);
        }

        #region GenericNo

        public string GenericNo {
            get => Model.GenericNo;
            set {
                if (Model.GenericNo != value) {
                    Model.GenericNo = value;
                    OnPropertyChanged(nameof(GenericNo));
                }
            }
        }
        #endregion

        #region Title

        public string Title {
            get => Model.Title;
            set {
                if (Model.Title != value) {
                    Model.Title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }
        #endregion

        #region DateTimeFrom

        public DateTime? DateTimeFrom {
            get => Model.Range.DateTimeFrom;
            set {
                if (Model.Range.DateTimeFrom != value) {
                    Model.Range.DateTimeFrom = value;
                    OnPropertyChanged(nameof(DateTimeFrom));
                }
            }
        }
        #endregion

        #region DateTimeTo

        public DateTime? DateTimeTo {
            get => Model.Range.DateTimeTo;
            set {
                if (Model.Range.DateTimeTo != value) {
                    Model.Range.DateTimeTo = value;
                    OnPropertyChanged(nameof(DateTimeTo));
                }
            }
        }
        #endregion

        #region Type

        public ContractType Type {
            get => Model.Type;
            set {
                if (Model.Type != value) {
                    Model.Type = value;
                    OnPropertyChanged(nameof(Type));
                }
            }
        }
        #endregion

        #region Rate

        public RateViewModel Rate {
            // Looks the rate up in the shared dictionary on every read rather than caching it. A
            // null or unknown RateId gives whatever the dictionary's Get returns.
            get => Context.Dictionaries.Rate.Get(Model.RateId);
            set {
                // Compares IDs rather than objects, so two different wrappers with the same Id do
                // not count as a change. Setting null clears RateId.
                if (Model.RateId != value?.Id) {
                    Model.RateId = value?.Id;
                    OnPropertyChanged(nameof(Rate));
                }
            }
        }

        /// <summary>
        /// Writes the same field as Rate but only notifies RateId, so a binding on Rate is not
        /// refreshed by this setter.
        /// </summary>
        public long? RateId {
            get => Model.RateId;
            set {
                if (Model.RateId != value) {
                    Model.RateId = value;
                    OnPropertyChanged(nameof(RateId));
                }
            }
        }
        #endregion

        #region IsActive

        public bool IsActive {
            get => Model.IsActive;
            set {
                if (Model.IsActive != value) {
                    Model.IsActive = value;
                    OnPropertyChanged(nameof(IsActive));
                }
            }
        }
        #endregion

    }
}
