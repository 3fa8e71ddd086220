/*
 * Links an invoice type to a transaction code by their two ids and resolves both into dictionary
 * view models through the DictionaryRegistry it was built with. Its display text and ToString come
 * from the linked transaction code, so lists of these links read as code names.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Вью-модель кода банковской операции вида расч.документа
    /// </summary>
    public sealed class InvoiceTypeTransactionCodeViewModel : DictionariesAwareViewModel<InvoiceTypeTransactionCode>
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Unlike the other entries, this one receives only a DictionaryRegistry, not a
        /// ViewModelContext; the model arrives through UpdateModel after the base constructor runs.
        /// </summary>
        public InvoiceTypeTransactionCodeViewModel(InvoiceTypeTransactionCode model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Идентификатор вида расчетного документа
        /// </summary>
        public long InvoiceTypeId { get { return this.Model.InvoiceTypeId; }
            set
            {
                if (Model.InvoiceTypeId == value)
                    return;
                Model.InvoiceTypeId = value;
                this.OnPropertyChanged("InvoiceTypeId");
            }
        }

        /// <summary>
        /// Идентификатор кода банковской операции
        /// </summary>
        public long TransactionCodeId { get { return this.Model.TransactionCodeId; }
            set
            {
                if (Model.TransactionCodeId == value)
                    return;
                Model.TransactionCodeId = value;
                this.OnPropertyChanged("TransactionCodeId");
            }
        }

        /// <summary>
        /// Вью-модель вида расчетного документа
        /// </summary>
        public InvoiceTypeViewModel InvoiceTypeViewModel
        {
            // Looked up anew on each read, and changing InvoiceTypeId raises no notification for
            // this property.
            get { return this.Dictionaries.InvoiceType.Get(this.InvoiceTypeId); }
        }

        /// <summary>
        /// Вью-модель кода банковской операции
        /// </summary>
        public TransactionCodeViewModel TransactionCodeViewModel
        {
            // Resolved by TransactionCodeId on every access; the TransactionCodeId setter does not
            // notify this name or DisplayName.
            get { return this.Dictionaries.TransactionCode.Get(this.TransactionCodeId); }
        }

        public string DisplayName
        {
            // Requires the registry to return an entry for TransactionCodeId, because the result
            // is dereferenced without a null check.
            get { return this.TransactionCodeViewModel.DisplayName; }
        }
        #endregion

        #region PUBLIC METHODS
        public override string ToString()
        {
            return this.DisplayName;
        }
        #endregion
    }
}
