using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.Desktop.Infrastructure.Cashbox;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using CommonServiceLocator;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalDevices
{
	/// <summary>
	/// Resolves the peripheral devices configured for the machine this application runs on. Most
	/// lists and devices are built lazily and cached for the life of the instance.
	/// </summary>
	public class CurrentWorkstation
	{
		/// <summary>
		/// Current workstation
		/// </summary>
		private readonly WorkstationViewModel _capabilities;

		/// <summary>
		/// Application view model context
		/// </summary>
		private readonly ViewModelContext _context;

		/// <summary>
		/// Reference to recognition device, that allows to capture document and recall data
		/// </summary>
		private IRecognitionDevice _recognitionDevice;

		private List<WorkstationFiscalPrinter> _fiscalPrinters;

		private List<WorkstationCreditCardTerminal> _creditCardTerminals;

		protected static readonly ILog Log = LogManager.GetLogger<CurrentWorkstation>();
		
		/// <summary>
		/// Constructor
		/// </summary>
		public CurrentWorkstation(ViewModelContext context)
		{
			_context = context;
			// The workstation is the first entry marked as the current machine that is active and
			// not deleted. When none fits, _capabilities stays null, and the device checks guarded
			// against it report no devices.
			_capabilities = context.Dictionaries.Workstation
					.FirstOrDefault(a => a.IsCurrentMachine
										&& a.IsActive
										&& !a.DeletedDate.HasValue);
		}

		#region workstation capabilities accessor mediation

		public long? WorkstationId => _capabilities?.Id;


		#region Room key cards

		/// <summary>
		/// Reading this builds and caches the fiscal printer list.
		/// </summary>
		public bool HasFiscalDevices => FiscalPrinters.Any();

		public bool HasCreditCardTerminals => CreditCardTerminals.Any();

		/// <summary>
		/// Returns true if workstation has key card issuing device configured
		/// </summary>
		public bool CanIssueKeyCard(RoomTypeViewModel roomType, RoomViewModel room)
		{
			// A key card needs both a device and a target. That is either a concrete room or a
			// room type marked as house use, so a plain room type alone is refused.
			return GetKeyCardDevice(roomType, room) != null && (room != null || roomType?.IsHouseUse == true);
		}


		/// <summary>
		/// Обобщённый интерфейс тегов (т.к. у локации и комнаты разные типы тегов
		/// Находим специальный код зажигания в комнате, если нет, пробуем у локации. Если её код где-то совпадает с хотя бы одним устройством - считаем, что комнату можно передать этому устройству. Система будет работать только при одном зажигании, и возможность указать конкретное зажигание (устройство) - это чисто предусмотрительность, на случай, если будет больше одного устройства (мало ли что им модифицируют), тогда будет возможность говорить о зажигании 2, например.
		/// Если в комнате или локации код зажигания не указан, используем первое попавшеесе.
		/// </summary>
		public ExternalDeviceViewModel GetKeyCardDevice(RoomTypeViewModel roomType, RoomViewModel room)
		{
			if (_capabilities == null)
				return null;
			// The room's own LOCKSYS tag takes priority over its location's tag. A tag that
			// matches no device code gives null, with no fallback to another device.
			if (room != null)
			{
				// Находим именно код зажигания в группах тэгов 
				var lockTag = room.Tags?.Tags.FirstOrDefault(t => t.TagGroup?.Code == "LOCKSYS")
							?? room.Location.Tags?.Tags.FirstOrDefault(t => t.TagGroup?.Code == "LOCKSYS");
				// Начальное соответствие кода зажигания в комнате и устройства. Если не указан код зажигания, то используем первое подходящее устройство
				if (lockTag != null)
					return _capabilities.ExternalDevices?.FirstOrDefault(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.KeyCard && a.Code == lockTag.Code);
			}
			else if (roomType != null)
			{
				var roomTypeClass = _context.Dictionaries.RoomTypeClass.Get(roomType.Model.RoomTypeClassId);
				// Only house-class room types are matched by their lock tag. Other room types fall
				// through to the first key card device.
				if (roomTypeClass?.SystemCode == RoomTypeClass.SysHouse)
				{
					// Находим именно код зажигания в группах тэгов 
					var lockTag = roomType.Tags?.Tags.FirstOrDefault(t => t.TagGroup?.Code == "LOCKSYS");
					// Начальное соответствие кода зажигания в комнате и устройства. Если не указан код зажигания, то используем первое подходящее устройство
					if (lockTag != null)
						return _capabilities.ExternalDevices?.FirstOrDefault(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.KeyCard && a.Code == lockTag.Code);
				}
			}
			// With no lock tag, or no room and no room type, any key card device will do.
			return _capabilities.ExternalDevices?.FirstOrDefault(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.KeyCard);
		}

		#endregion

		#region NFC - код карточки

		public bool HasKeyCardDevices => _capabilities?.ExternalDevices?.Any(cp => cp.ExternalDeviceInterface.Type == ExternalDeviceType.KeyCard) == true;

		public bool HasNfcDevices => _capabilities?.ExternalDevices?.Any(cp => cp.ExternalDeviceInterface.Type == ExternalDeviceType.Nfc) == true;

		public ExternalDeviceViewModel GetNfcDevice()
		{
			return _capabilities?.ExternalDevices?.FirstOrDefault(d => d.ExternalDeviceInterface.Type == ExternalDeviceType.Nfc);
		}

		#endregion

		#region Recognition device access

		/// <summary>
		/// Returns name of the customized recognition device interface
		/// </summary>
		public string RecognitionDeviceDeviceInterfaceName => _capabilities?.ExternalDevices.FirstOrDefault(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.RecognitionDevice)?.ExternalDeviceInterface?.DeviceInterfaceName;

		/// <summary>
		/// Returns true, if current workstation is customized to use document recognition device
		/// </summary>
		public bool HasRecognitionDevice => RecognitionDevice != null;

		/// <summary>
		/// Returns document recognition device (or null, if it cannot be resolved)
		/// </summary>
		public IRecognitionDevice RecognitionDevice
		{
			get
			{
				// Resolved once and cached in _recognitionDevice. A failed resolution is not
				// cached, so every later access retries it and shows the error notification again.
				if (_capabilities != null && _recognitionDevice == null)
				{
					var deviceDescription = _capabilities.ExternalDevices.FirstOrDefault(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.RecognitionDevice);
					if (deviceDescription == null) return null;

					try
					{
						// The device is looked up as a named registration, keyed by the interface
						// name from the workstation's device settings. It is initialized with that
						// device's configuration XML before being returned.
						_recognitionDevice = ServiceLocator.Current.GetInstance<IRecognitionDevice>(deviceDescription.ExternalDeviceInterface.DeviceInterfaceName);
						_recognitionDevice.Initialize(deviceDescription.ConfigurationXml);
					}
					catch (Exception exc)
					{
						// Any failure in resolving or initializing is reported to staff, and the
						// property returns null, so HasRecognitionDevice reads false.
						_recognitionDevice = null;
						_context.NotificationsManager.Show(NotificationLevel.Error, "An error at recognition of the document".Loc(), "When initializing the module of documents recognition an error occurred. Please, contact your IT-administrator".Loc(), exc.Message);
						return null;
					}
				}
				return _recognitionDevice;
			}
		}

		#endregion

		#region List-based devices

		public List<WorkstationFiscalPrinter> FiscalPrinters
		{
			get
			{
				if (_fiscalPrinters == null)
				{
					// The list is built once on first access and kept, even when it is empty.
					// Device settings changed afterwards are not picked up by this instance.
					_fiscalPrinters = new List<WorkstationFiscalPrinter>();
					if (_capabilities != null)
					{
						foreach (var printer in _capabilities.FiscalPrinters)
						{
							// Ищем устройство с совпадающим кодом. Если не нашли, берём любое устройство этого интерфейса
							var deviceDescription = _capabilities.ExternalDevices.FirstOrDefault(d => d.ExternalDeviceInterface.DeviceInterfaceName == printer.ExternalDeviceInterface.DeviceInterfaceName && d.Code == printer.Code)
												 ?? _capabilities.ExternalDevices.FirstOrDefault(d => d.ExternalDeviceInterface.DeviceInterfaceName == printer.ExternalDeviceInterface.DeviceInterfaceName);
							_fiscalPrinters.Add(new WorkstationFiscalPrinter(printer, _context, deviceDescription?.ConfigurationXml));
						}
					}
				}
				return _fiscalPrinters;
			}
		}

		public List<WorkstationCreditCardTerminal> CreditCardTerminals
		{
			get
			{
				if (_creditCardTerminals == null)
				{
					_creditCardTerminals = new List<WorkstationCreditCardTerminal>();
					if (_capabilities != null)
					{
						// Each configured terminal device gets one wrapper, in the order the
						// devices are listed.
						foreach (var device in _capabilities.ExternalDevices.Where(a => a.ExternalDeviceInterface.Type == ExternalDeviceType.CreditCardTerminal))
						{
							_creditCardTerminals.Add(new WorkstationCreditCardTerminal(device, _context));
						}
					}
				}
				return _creditCardTerminals;
			}
		}

		/// <summary>
		/// Returns the department code for the provided legal entity.
		/// </summary>
		public int? GetCreditCardDepartmentForBusinessUnit(long businessUnitId)
		{
			return _capabilities
					.Model.CreditCardTerminals
					.FirstOrDefault(t => t.BusinessUnitId == businessUnitId && t.LogicalNo >= 0)
					?.LogicalNo;
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns name of the current workstation
		/// </summary>
		public string Name => _capabilities.Name;


		#region Fiscal printer dependent methods
		/// <summary>
		/// Определяет юридическое лицо по истории проживания, если код аналитики операции расчётов - основная
		/// </summary>
		/// <param name="folio">Лицевой счёт</param>
		/// <param name="transactionCodeId">Код аналитики расчётов</param>
		/// <returns></returns>
		public BusinessUnitViewModel GetLegalEntity(Folio folio, long transactionCodeId)
		{
			var legalEntity = _context.Dictionaries.TransactionCode.Get(transactionCodeId).BusinessUnit;
			// The tax schema route is tried only when more than one tax schema exists. With a
			// single schema, its code would not tell legal entities apart.
			if (legalEntity == null && folio != null && _context.Dictionaries.TaxSchema.Count > 1)
			{
				Log.Info("Подбираем юрлицо на основе налоговой схемы...");
				// На основе налоговой схемы узнаём юрлицо
				var taxSchema = _context.Dictionaries.TaxSchema.Get(folio.TaxSchemaId);
				legalEntity = _context.Dictionaries.BusinessUnit.GetAllActive().FirstOrDefault(b => b.Code == taxSchema.Code);
				if (legalEntity != null)
					Log.Info("Найдено: " + legalEntity.Code + ": " + legalEntity.Name);
			}
			// The open code is consulted only if the transaction code and the tax schema both
			// failed to give a legal entity.
			if (legalEntity == null && folio?.MarketingData?.OpenCodeId != null)
			{
				Log.Info("Подбираем юрлицо на основе открытого кода...");
				var openCode = _context.Dictionaries.OpenCode.Get(folio.MarketingData.OpenCodeId);
				if (openCode != null)
				{
					legalEntity = _context.Dictionaries.BusinessUnit.GetAllActive().FirstOrDefault(b => b.Code == openCode.Code);
				}
				if (legalEntity != null)
					Log.Info("Найдено: " + legalEntity.Code + ": " + legalEntity.Name);
			}
			return legalEntity;
		}

		/// <summary>
		/// Возвращает фискальный регистратор для выбранного юридического лица. Если юрлицо не определено, выбираем из всех регистраторов
		/// </summary>
		/// <param name="folio">Лицевой счёт (не обязательно)</param>
		/// <param name="transactionCodeId">Аналитика операции (не обязательно)</param>
		/// <returns></returns>
		public WorkstationFiscalPrinter SelectFiscalPrinter(Folio folio = null, long? transactionCodeId = null)
		{
			var printers = FiscalPrinters;

			// Null here means the printer is not tied to a legal entity, so every printer of the
			// workstation is a candidate.
			BusinessUnitViewModel bu = null; //Fiscal for all
			if (transactionCodeId != null)
			{
				bu = GetLegalEntity(folio, transactionCodeId.Value);
				if (bu != null)
				{
					// Отбираем устройства, которые доступны
					printers = printers.Where(a => a.DeviceDescription.BusinessUnitId == bu.Id).ToList();
				}
			}
			// Если ничего не нашли, сообщаем об ошибке и выходим
			if (printers.Count == 0)
			{
				_context.NotificationsManager.Show(NotificationLevel.Error, "There is an availbale fiscal printer".Loc() + " " + (bu == null ? "" : " (" + "legalPerson".Loc() + ": " + bu.DisplayName + ")"));
				return null;
			}

			var printer = printers.First();
			// When several printers fit, staff must pick one. Cancelling the dialog returns null
			// rather than a default printer.
			if (printers.Count > 1)
			{
				// Если устройств нескольок, то нужно выбрать с правильным юрлицом для этой фисклаьной головы. 
				var dialog = new FiscalPrinterSelectionDialogViewModel(printers);
				if (_context.ModalDialogService.ShowDialog(dialog) == true)
				{
					printer = dialog.SelectedPrinter;
				}
				else
					return null;
			}
			return printer;
		}

		#endregion

		#region Credit Card terminal operations

		public WorkstationCreditCardTerminal GetTerminal(long? transactionCodeId = null)
		{
			// With no transaction code, or a code that requires no particular device interface,
			// the first terminal is used. That is null if none are configured.
			if (!transactionCodeId.HasValue)
				return CreditCardTerminals.FirstOrDefault();
			else
			{
				var transaction = _context.Dictionaries.TransactionCode.Get(transactionCodeId);
				if (!transaction.Model.ExternalDeviceInterfaceId.HasValue)
					return CreditCardTerminals.FirstOrDefault();
				else
				{
					// The terminal must share the device interface the transaction code requires.
					// If none does, staff are told which type is missing and null is returned.
					var terminal = CreditCardTerminals.FirstOrDefault(t => t.DeviceDescription.Model.ExternalDeviceInterfaceId == transaction.Model.ExternalDeviceInterfaceId);
					if (terminal == null)
						_context.NotificationsManager.Show(NotificationLevel.Error, "No suitable terminal found".Loc(), "Device of type '{0}' is required to perform operation. No such device configured for current workstation".LocFormat(transaction.ExternalDeviceInterface.Name));

					return terminal;
				}
			}
		}
		#endregion
	}
}
