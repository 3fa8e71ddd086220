/*
 * Wraps an Exposure dictionary entry in the property-specific dictionary base and adds no members,
 * so all of its bindable state comes from that base.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника Exposure
    /// </summary>
    public class ExposureViewModel : PropertySpecificDictionaryViewModel<Exposure>
    {
        #region Constructors

        public ExposureViewModel(Exposure model, ViewModelContext context)
            : base(model, context)
        {
            // The model goes to the base constructor and is then passed to UpdateModel too.
            UpdateModel(model);
        }

        #endregion
    }
}
