/*
 * Backs the user menu: it exposes the current property, the available themes and languages, and
 * the lock and logout commands. Changing the language or the theme first asks the user to confirm
 * a restart. Once confirmed, the change is applied, an event goes out through the shared event
 * aggregator, and the application restarts. Lock and logout only publish events and close the
 * menu. Each CurrentPropertyChanged event re-announces CurrentProperty and stores its name in the
 * NLog global diagnostics context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.Entities;
using Prism.Events;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using System;
using Quirco.Common.Entities;
using System.Windows;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Theming;
using Quirco.Common.Launcher;
using System.Windows.Forms;
using Torvitro.HMS.Desktop.Infrastructure.Login;
using Torvitro.HMS.Desktop.Infrastructure.Kinds;
using Quirco.SimpleLocalizer;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.BL.Contracts.Async;
using DevExpress.Xpf.Grid;
using System.Reflection;
using System.Windows.Controls;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using System.Linq.Expressions;
using Quirco.Common.Entities.Logging;
using Torvitro.HMS.HiLevelLog;

namespace Torvitro.HMS.Desktop.Infrastructure.User
{
	public class UserContextViewModel : DictionariesAwareViewModel
    {
		private readonly IModalDialogService _dialogService;
		private readonly NotificationsManager _notificationService;
		private readonly IEventAggregator _eventAggregator;

		public UserContextViewModel(IClientSecurityContext securityContext, IEventAggregator eventAggregator, DictionaryRegistry dictionaryRegistry, IClientContext clientContext,
			IModalDialogService dialogService, NotificationsManager notificationService)
            : base(dictionaryRegistry)
        {
			this.SecurityContext = securityContext;
			this._eventAggregator = eventAggregator;
			this.ClientContext = clientContext;
			this._dialogService = dialogService;
			this._notificationService = notificationService;

			// The subscription makes every later change of the current property re-raise
			// CurrentProperty. The explicit call with 0 seeds the log context at start, and the
			// handler ignores its argument.
			eventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
			OnCurrentPropertyChanged(0);
		}


		public IClientSecurityContext SecurityContext { get; }
		public IClientContext ClientContext { get; }

		/// <summary>
		/// Looked up on each read from the property dictionary by ClientContext.CurrentPropertyId,
		/// so it always follows the client context and keeps no cache of its own.
		/// </summary>
		public PropertyViewModel CurrentProperty => this.Dictionaries.Property.Get(ClientContext.CurrentPropertyId);

        public IEnumerable<Theme> Themes => ThemeManager.Instance.AvailableThemes;

		/// <summary>
		/// Filled once by the Languages getter and reused afterwards, so later changes to the
		/// localizer's cultures are not picked up.
		/// </summary>
		private List<CultureViewModel> _languages;
		/// <summary>
		/// Справочник возможных языков системы.
		/// </summary>
		public List<CultureViewModel> Languages
		{
			get
			{
				if (_languages != null)
				{
					return _languages;
				}

				_languages = new List<CultureViewModel>();

				foreach (CultureInfo culture in Quirco.SimpleLocalizer.SimpleLocalizer.Instance.LocalizationProvider.AvailableCultures)
				{
					// The culture whose two-letter name is "iv", the invariant culture, is listed
					// as Russian (ru-RU, "Русский"). Every other culture is listed under its
					// English name.
					if (culture.TwoLetterISOLanguageName == "iv")
					{
						var russian = new CultureInfo("ru-RU");

						// Keeps a single Russian entry even if several "iv" cultures are reported.
						if (!_languages.Any(l => l.Code == russian.Name))
							_languages.Add(new CultureViewModel { Code = russian.Name, Name = "Русский" });
					}
					else
					{
						_languages.Add(new CultureViewModel { Code = culture.Name, Name = culture.EnglishName });
					}
				}

				return _languages;
			}
		}

		private CultureViewModel _selectedLanguage;
		/// <summary>
		/// Текущий выбранный язык.
		/// </summary>
		public CultureViewModel SelectedLanguage
		{
			get
			{
				// Reads Languages, because _languages is only filled by
				// that getter.
				return _selectedLanguage ?? (_selectedLanguage = Languages.FirstOrDefault(x => x.Code == Thread.CurrentThread.CurrentUICulture.Name));
			}
			// Nothing happens unless the user confirms the restart. On cancel the field, the
			// thread cultures and the event are all left as they were, and no change is announced.
			set
			{
				var dialogResult = _dialogService.ShowDialog<bool?>(new ConfirmDialogViewModel(
								"Restart is required".Loc(),
								"To change language application restart is required".Loc(),
								"Restart".Loc(),
								"CmdCancel".Loc()));

				if (dialogResult == true)
				{
					_selectedLanguage = value;
					OnPropertyChanged(nameof(SelectedLanguage));

					CultureInfo c = new CultureInfo(value.Code);
					Thread.CurrentThread.CurrentUICulture = c;
					// The UI culture always follows the chosen language. The formatting culture is
					// replaced only when a Globalization setting exists; without one,
					// CurrentCulture is kept.
					String localizationCulture = ConfigurationManager.Get<String>("Globalization", null);
					if (localizationCulture != null)
					{
						Thread.CurrentThread.CurrentCulture = new CultureInfo(localizationCulture);
					}

					// Subscribers receive the new code before RestartApplication is called.
					_eventAggregator.GetEvent<UILanguageChanged>().Publish(value.Code);

					EnvironmentHelper.RestartApplication();

				}
			}
		}

		private bool _menuOpened;

		public bool MenuOpened
		{
			get { return _menuOpened; }
			set
			{
				_menuOpened = value;
				OnPropertyChanged(nameof(MenuOpened));
			}
		}

		private NamedCommand _cmdLock;

		/// <summary>
		/// Created on first read and then reused, so bindings always see the same command instance.
		/// </summary>
		public NamedCommand CmdLock
		{
			get
			{
				return (_cmdLock ?? (_cmdLock = new NamedCommand(
					"Lock".Loc(),
					new Prism.Commands.DelegateCommand(CmdLockExecute))));
			}
		}

		private void CmdLockExecute()
		{
			// Publishes the lock request first and then closes the user menu.
			_eventAggregator.GetEvent<LockApplicationEvent>().Publish();
			MenuOpened = false;
		}

		private NamedCommand _cmdLogout;

		public NamedCommand CmdLogout
		{
			get
			{
				return (_cmdLogout ?? (_cmdLogout = new NamedCommand(
					"Logout".Loc(),
					new Prism.Commands.DelegateCommand(CmdLogoutExecute))));
			}
		}

		/// <summary>
		/// Publishes the signed-in user's login; the infrastructure module then restarts the program.
		/// </summary>
		private void CmdLogoutExecute()
		{
			MenuOpened = false;
			_eventAggregator.GetEvent<LogoutEvent>().Publish(SecurityContext.CurrentPrincipal.Identity.Name);
		}


		public Theme CurrentTheme
        {
            get { return ThemeManager.Instance.CurrentTheme; }
            // Asks for confirmation before applying. If the theme fails to apply, the setter
            // returns at once and skips the event, the restart and the change notification.
            set
            {
				var dialogResult = _dialogService.ShowDialog<bool?>(new ConfirmDialogViewModel(
								"Restart is required".Loc(),
								"To apply new theme application restart is required".Loc(),
								"Restart".Loc(),
								"CmdCancel".Loc())
					);
				if (dialogResult == true)
				{
					try
					{
						ThemeManager.Instance.ApplyTheme(value);
					}
					catch (Exception)
					{
						return;
					}

					_eventAggregator.GetEvent<ThemeChanged>().Publish(value);

					EnvironmentHelper.RestartApplication();

				}

                // Also reached on cancel, so the view re-reads CurrentTheme from ThemeManager and
                // drops a selection that was not applied.
                OnPropertyChanged(nameof(CurrentTheme));
            }
        }

        private void OnCurrentPropertyChanged(long obj)
        {
            OnPropertyChanged(nameof(CurrentProperty));

            // Stores the current property's name, or null when the dictionary has no match, in the
            // NLog global diagnostics context.
            NLog.GlobalDiagnosticsContext.Set("property", CurrentProperty?.Name);
        }
    }
}
