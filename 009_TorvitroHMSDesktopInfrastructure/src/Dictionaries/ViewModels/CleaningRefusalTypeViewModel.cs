using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Модель представления <see cref="CleaningRefusalType">причин отказа от уборки номера</see>.
    /// </summary>
    public class CleaningRefusalTypeViewModel : PropertySpecificDictionaryViewModel<CleaningRefusalType>
    {
        /// <summary>
        /// модель представления <see cref="CleaningRefusalType">причины отказа от уборки номера</see>.
        /// </summary>
        /// <param name="model">Причина отказа от уборки номера</param>
        /// <param name="context">Контекст</param>
        public CleaningRefusalTypeViewModel(CleaningRefusalType model, ViewModelContext context)
            : base(model, context)
        {
            // The model is passed again after the base constructor, so the wrapper's derived state
            // is built from it.
            UpdateModel(model);
        }
    }
}
