/*
 * Describes one external device entry, with its workstation, device interface and XML
 * configuration, and turns that entry into a working device object. BuildInterface resolves an
 * implementation by the linked interface's name. It may wrap key-card devices in a virtual-keys
 * wrapper bound to this entry's property, and it initializes the device with the trimmed
 * configuration. Any failure along the way is reported through the context's notification manager
 * instead of being thrown.
 */
using System;

using JWT;

using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.VirtualKeys;
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Infrastructure.Configuration;
using CommonServiceLocator;

using ViewModelContext = Torvitro.HMS.Desktop.Infrastructure.ViewModels.ViewModelContext;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника ExternalDevice
    /// </summary>
    public class ExternalDeviceViewModel : PropertySpecificDictionaryViewModel<ExternalDevice>
    {
        #region Public Properties

        public WorkstationViewModel Workstation
        {
            // Resolved from the Workstation dictionary on every read. WorkstationId edits the same
            // model field, but each of the two setters notifies only its own property name.
            get { return Dictionaries.Workstation.Get(Model.WorkstationId); }
            set
            {
                if ((value == null || Model.WorkstationId != value.Id))
                {
                    // Null clears the nullable id and always counts as a change, so the
                    // notification fires even when the id was already null.
                    Model.WorkstationId = value?.Model.Id;
                    OnPropertyChanged("Workstation"); 
                }
            }
        }

        public long? WorkstationId
        {
            get { return Model.WorkstationId; }
            set
            {
                if (Model.WorkstationId == value) return;
                Model.WorkstationId = value;
                OnPropertyChanged("WorkstationId");
            }
        }

        public string ConfigurationXml
        {
            get
            {
                // XML может попасть в справочник с невидимыми спец-символами по краям,
                // поэтому при отображении они обрезаются.
                return Model.ConfigurationXml?.Trim(new [] {'\uFEFF', '\u200B'});
            }
            // Stored as given. Trimming happens only on read, so the trimmed text is what
            // BuildInterface hands to Initialize.
            set
            {
                Model.ConfigurationXml = value;
                OnPropertyChanged("ConfigurationXml");
            }
        }

        public ExternalDeviceInterfaceViewModel ExternalDeviceInterface
        {
            get { return Dictionaries.ExternalDeviceInterface.Get(Model.ExternalDeviceInterfaceId); }
            set
            {
                if ((value == null || Model.ExternalDeviceInterfaceId != value.Id))
                {
                    // The model's interface id is not nullable, so clearing the selection stores
                    // 0.
                    Model.ExternalDeviceInterfaceId = value?.Model.Id ?? 0;
                    OnPropertyChanged("ExternalDeviceInterface"); 
                }
            }
        }

        #endregion

        #region Generic Methods

        /// <summary>
        /// Построить интерфейс
        /// </summary>
        /// <typeparam name="T">Тип интерфейса</typeparam>
        /// <returns></returns>
        public T BuildInterface<T>()
            where T : IQuircoDevice
        {
            try
            {
                // ExternalDeviceInterface is read here without a null check, so an entry with no
                // matching interface fails at this point and ends in the catch block.
                IQuircoDevice jalbebexDevice = ServiceLocator.Current.GetInstance<T>(ExternalDeviceInterface.DeviceInterfaceName);
                // "VirtualKeys:Enabled" defaults to false when it is absent. The device is wrapped
                // only when the setting is true and the resolved device implements
                // IKeyCardDeviceEx; the wrapper receives the VirtualKeysClient and this entry's
                // PropertyId.
                if (Quirco.Common.Infrastructure.Configuration.ConfigurationManager.Get("VirtualKeys:Enabled", false)
                    && jalbebexDevice is IKeyCardDeviceEx)
                    jalbebexDevice = new VirtualKeysDevice(ServiceLocator.Current.GetInstance<VirtualKeysClient>(), jalbebexDevice as IKeyCardDeviceEx, this.PropertyId);

                jalbebexDevice.Initialize(ConfigurationXml);
                // The cast also applies to the wrapper, so with wrapping on, T has to be a type
                // VirtualKeysDevice satisfies; otherwise the cast throws into the catch block.
                return (T)jalbebexDevice;
            }
            catch (Exception ex)
            {
                Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error,
                                                "Ошибка внешнего интерфейса " + ExternalDeviceInterface?.DisplayName,
                                                "При инициализации внешнего интерфейса (" + Name + ") произошла ошибка. Обратитесь к администратору.",
                                                ex.Message);
                // After the error notification, callers get default(T), which is null for
                // reference types, so they need to check the result.
                return default(T);
            }
        }

        #endregion

        #region Constructors

        public ExternalDeviceViewModel(ExternalDevice model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion
    }
}
