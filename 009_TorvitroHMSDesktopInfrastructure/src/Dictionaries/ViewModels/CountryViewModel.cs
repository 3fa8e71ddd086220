/*
 * Exposes a Country dictionary entry for editing, with its full name and codes passed straight
 * through to the entity. The country type appears twice, as a raw id and as a view model looked up
 * in the shared dictionaries. Both read and write the same CountryTypeId field, but each setter
 * raises only its own change name.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CountryViewModel : PropertySpecificDictionaryViewModel<Country>
    {
        public long CountryTypeId
        {
            get { return Model.CountryTypeId; }
            set
            {
                if (Model.CountryTypeId == value) return;
                Model.CountryTypeId = value;
                OnPropertyChanged("CountryTypeId");
            }
        }

        public CountryTypeViewModel CountryType
        {
            get
            {
                // Resolved from the CountryType dictionary on every read, so it follows
                // CountryTypeId changes without any caching here.
                return Dictionaries.CountryType.Get(Model.CountryTypeId);
            }
            set
            {
                if (value != null && Model.CountryTypeId == value.Id)
                    return;

                // Clearing gives id 0: with id 5, assigning null stores 0, while assigning a view
                // model whose Id is 5 already returned early above.
                Model.CountryTypeId = value?.Model.Id ?? 0;
                OnPropertyChanged("CountryType");
            }
        }

        public string FullName { get { return Model.FullName; } set { if (Model.FullName == value) return; Model.FullName = value; OnPropertyChanged("FullName"); } }
        public string Alfa2 { get { return Model.Alfa2; } set { if (Model.Alfa2 == value) return; Model.Alfa2 = value; OnPropertyChanged("Alfa2"); } }
        public string Alfa3 { get { return Model.Alfa3; } set { if (Model.Alfa3 == value) return; Model.Alfa3 = value; OnPropertyChanged("Alfa3"); } }
        public string NumericalCode { get { return Model.NumericalCode; } set { if (Model.NumericalCode == value) return; Model.NumericalCode = value; OnPropertyChanged("NumericalCode"); } }
        
        public CountryViewModel(Country model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
