/*
 * Wraps a TransactionCodeTax entity for data binding, exposing its transaction code, tax
 * definition and tax schema links both as raw ids and as view models looked up in the shared
 * DictionaryRegistry. Each getter reads the model field and resolves it through the registry on
 * every call, so the id form and the view model form always reflect the same stored value. Id
 * setters write the field and raise change notices for both the id and its lookup property. Lookup
 * setters copy the chosen view model's model id into the same field. TaxDefinitionName turns the
 * resolved definition into display text with a localized fallback.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TransactionCodeTaxViewModel : ViewModel<TransactionCodeTax>
    {
        /// <summary>
        /// Registry used to resolve each stored id into a view model; it is exposed unchanged
        /// through Dictionaries.
        /// </summary>
        private readonly DictionaryRegistry _dictionaryRegistry;

        public TransactionCodeTaxViewModel(DictionaryRegistry dictionaryRegistry, TransactionCodeTax model)
        {
            _dictionaryRegistry = dictionaryRegistry;
            UpdateModel(model);
        }

        public DictionaryRegistry Dictionaries { get { return _dictionaryRegistry; } }

        public long TransactionCodeId
        {
            get { return Model.TransactionCodeId; }

            set
            {
                if (Model.TransactionCodeId == value)
                    return;
                Model.TransactionCodeId = value;
                OnPropertyChanged(() => TransactionCodeId);

                OnPropertyChanged(() => TransactionCode);
            }
        }

        public long? TaxDefinitionId
        {
            get { return Model.TaxDefinitionId; }

            set
            {
                var oldValue = Model.TaxDefinitionId;

                if (oldValue == value)
                    return;

                Model.TaxDefinitionId = value;
                OnPropertyChanged(() => TaxDefinitionId);
                OnPropertyChanged(() => TaxDefinition);
            }
        }

        public long TaxSchemaId
        {
            get { return Model.TaxSchemaId; }

            set
            {
                if (Model.TaxSchemaId == value)
                    return;
                Model.TaxSchemaId = value;
                OnPropertyChanged(() => TaxSchemaId);

                OnPropertyChanged(() => TaxSchema);
            }
        }

        public TaxSchemaViewModel TaxSchema
        {
            get { return Dictionaries.TaxSchema.Get(Model.TaxSchemaId); }
            set
            {
                // A null value always passes this test, so clearing stores 0 and raises the notice
                // even when the id was already 0; otherwise the id changes only when it differs
                // from the chosen schema's.
                if (value == null || Model.TaxSchemaId != value.Id)
                {
                    Model.TaxSchemaId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged(() => TaxSchema);
                }
            }
        }

        public TaxDefinitionViewModel TaxDefinition
        {

            get { return Dictionaries.TaxDefinition.Get(Model.TaxDefinitionId); }
            set
            {
                // Returns early only when both sides are non-null and equal. For example, a stored
                // id of 5 with a value whose Id is 5 is skipped, while a stored null with Id 5
                // stores 5. A null value always writes null and notifies.
                if (value != null && Model.TaxDefinitionId != null && Equals(Model.TaxDefinitionId, value.Id))
                    return;

                Model.TaxDefinitionId = value == null ? default(long?) : value.Model.Id;

                OnPropertyChanged(() => TaxDefinition);
                // The display name is derived from the definition, so it is re-announced here as
                // well.
                OnPropertyChanged(() => TaxDefinitionName);
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }

            set
            {
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    // Clearing stores 0 rather than null because the transaction code id is not
                    // nullable.
                    Model.TransactionCodeId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged(() => TransactionCode);
                }
            }
        }


        public System.DateTime? ApplicableFrom
        {
            get { return Model.ApplicableFrom; }

            set
            {
                if (value == Model.ApplicableFrom)
                    return;

                Model.ApplicableFrom = value;
                OnPropertyChanged(() => ApplicableFrom);
            }
        }

        /// <summary>
        /// Falls back to the localized "Without taxes" text whenever the lookup yields null, which
        /// includes a null TaxDefinitionId; the TaxDefinition getter is evaluated twice, and each
        /// evaluation does a registry lookup.
        /// </summary>
        public string TaxDefinitionName => TaxDefinition != null ? TaxDefinition.Name : "Without taxes".Loc();
    }
}
