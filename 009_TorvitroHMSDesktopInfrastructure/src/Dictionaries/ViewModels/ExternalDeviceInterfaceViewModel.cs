/*
 * Binds an ExternalDeviceInterface dictionary entry through the general dictionary entity base
 * rather than the property-specific one, exposing its interface name and device type.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника ExternalDeviceInterface
    /// </summary>
    public class ExternalDeviceInterfaceViewModel : DictionaryEntityViewModel<ExternalDeviceInterface>
    {
        #region Public Properties

        /// <summary>
        /// ExternalDeviceViewModel passes this name to the service locator as the key that chooses
        /// which device implementation is created.
        /// </summary>
        public string DeviceInterfaceName 
        {
            get { return Model.DeviceInterfaceName; }
            set
            {
                // There is no equality check here: every assignment, even of the same text, raises
                // the change notification, and Type behaves the same way.
                Model.DeviceInterfaceName = value;
                OnPropertyChanged("DeviceInterfaceName");
            }
        }

        public ExternalDeviceType Type
        {
            get { return Model.Type; }
            set
            {
                Model.Type = value;
                OnPropertyChanged("Type");
            }
        }

        #endregion

        #region Constructors

        public ExternalDeviceInterfaceViewModel(ExternalDeviceInterface model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion
    }
}
