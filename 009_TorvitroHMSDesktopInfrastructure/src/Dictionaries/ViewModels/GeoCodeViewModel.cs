using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Модель представления <see cref="GeoCode">кода места проживания</see>.
    /// </summary>
    public class GeoCodeViewModel : PropertySpecificDictionaryViewModel<GeoCode>
    {
        /// <summary>
        /// Регион / область
        /// </summary>
        public string Parent
        {
            // Parent and GrandParent pass straight through to the model with no trimming or
            // validation; setting a value always raises a change notice, even if it is the same.
            get { return Model.Parent; }
            set
            {
                Model.Parent = value;
                OnPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Страна
        /// </summary>
        public string GrandParent
        {
            get { return Model.GrandParent; }
            set
            {
                Model.GrandParent = value;
                OnPropertyChanged("GrandParent");
            }
        }
        /// <summary>
        /// Модель представления <see cref="GeoCode">кода места проживания</see>.
        /// </summary>
        /// <param name="model">Код места проживания</param>
        /// <param name="context">Контекст</param>
        public GeoCodeViewModel(GeoCode model, ViewModelContext context)
            : base(model, context)
        {
            // Passes the model again after base construction, so the wrapper's state is built from
            // this geo code.
            UpdateModel(model);
        }
    }
}
