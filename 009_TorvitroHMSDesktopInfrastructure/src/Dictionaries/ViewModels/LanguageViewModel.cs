/*
 * Wraps a language dictionary entry for binding and adds its NLS code to the members inherited
 * from the property-specific dictionary base. The constructor passes the entity to UpdateModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class LanguageViewModel : PropertySpecificDictionaryViewModel<Language>
    {
        /// <summary>
        ///     Код языка
        /// </summary>
        public string NlsCode
        {
            get { return Model.NlsCode; }
            set
            {
                // An equal value returns early, so writing the same code again raises no
                // PropertyChanged and leaves the entity untouched.
                if (Model.NlsCode == value)
                    return;
                Model.NlsCode = value;
                OnPropertyChanged("NlsCode");
            }
        }

        public LanguageViewModel(Language model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
